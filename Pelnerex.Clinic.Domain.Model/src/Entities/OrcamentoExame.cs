/*
 * Stores one exam line of an Orcamento. ValorTotal is derived and kept current by the Quantidade
 * and ValorUnitario setters, and nothing outside the class can set it.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class OrcamentoExame : EntityBase
    {
        public Orcamento Orcamento { get; set; }

        [Obrigatorio]
        public Exame Exame { get; set; }

        private decimal _quantidade;

        [Obrigatorio]
        public decimal Quantidade
        {
            get => _quantidade;
            set
            {
                _quantidade = value;
                // Both setters recompute the total, so the result does not depend on assignment
                // order. For example, setting ValorUnitario to 50 and Quantidade to 3 in either
                // order gives 150.
                ValorTotal = _quantidade * ValorUnitario;
            }
        }

        private decimal _valorUnitario;

        [Obrigatorio]
        public decimal ValorUnitario
        {
            get => _valorUnitario;
            set
            {
                _valorUnitario = value;
                ValorTotal = _valorUnitario * Quantidade;
            }
        }

        [Obrigatorio]
        public decimal ValorTotal { get; private set; }
    }
}
