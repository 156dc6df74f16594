/*
 * Records a lot number, limited to 20 characters, that belongs to a single Faturamento.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class FaturamentoLote : EntityBase
    {
        [Obrigatorio]
        public Faturamento Faturamento { get; set; }

        [Obrigatorio, TamanhoString(20)]
        public string NumeroLote { get; set; }
    }
}
