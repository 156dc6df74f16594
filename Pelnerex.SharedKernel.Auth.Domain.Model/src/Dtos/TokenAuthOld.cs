using System;
using System.Collections.Generic;

namespace Pelnerex.SharedKernel.Auth.Domain.Model.Dtos;

/// <summary>
/// Claims of the old stack's token (/api/AuthOld/*), under the names its Token decodes.
/// </summary>
public class TokenAuthOld
{
    public long AppDeployId { get; set; }
    public long ContratoId { get; set; }
    public long PerfilId { get; set; }
    public long UsuarioId { get; set; }
    public string UsuarioNome { get; set; }
    public string Login { get; set; }
    public DateTime Concessao { get; set; }
    public IEnumerable<long> Contratos { get; set; }
    public long UsuarioPerfilId { get; set; }
}
