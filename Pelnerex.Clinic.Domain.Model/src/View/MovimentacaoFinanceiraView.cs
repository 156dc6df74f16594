/*
 * Read-model entity holding a ValorFinal, which ProducaoAtendimentoView prefers for ValorTotal
 * whenever this reference is set.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Entities;

namespace Pelnerex.Clinic.Domain.Model.View
{
    public class MovimentacaoFinanceiraView : EntityBase
    {
        public decimal ValorFinal { get; set; }
    }
}
