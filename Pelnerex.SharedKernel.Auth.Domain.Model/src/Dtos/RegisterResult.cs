/*
 * Outcome of a registration: the ids of the created contract and user plus any messages. The
 * entity constructor copies only the Id values and keeps the given messages list reference.
 */
using System.Collections.Generic;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Entities;

namespace Pelnerex.SharedKernel.Auth.Domain.Model.Dtos;

public class RegisterResult
{
    public long ContratoAuthId { get; set; }
    public long UsuarioAuthId { get; set; }

    public List<MessageDto> Messages { get; set; }

    public RegisterResult()
    {
    }

    public RegisterResult(ContratoAuth contratoAuth, UsuarioAuth usuarioAuth, List<MessageDto> messages)
    {
        ContratoAuthId = contratoAuth.Id;
        UsuarioAuthId = usuarioAuth.Id;
        Messages = messages;
    }
}
