/*
 * Adds no members to EntityBase; AtendimentoSecaoPerguntaView references it.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Entities;

namespace Pelnerex.Clinic.Domain.Model.View
{
    public class AtendimentoSecaoProntuarioView : EntityBase
    {
    }
}
