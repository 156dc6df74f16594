/*
 * Adds no members to EntityBase; ProducaoAtendimentoView uses it as its Repasse reference.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;

namespace Pelnerex.Clinic.Domain.Model.View
{
    public class FaturamentoLoteView : EntityBase
    {
    }
}
