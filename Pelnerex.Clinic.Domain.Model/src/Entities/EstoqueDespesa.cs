/*
 * Tracks an expense item's quantity in one Estoque against a minimum. The stock status is derived
 * from those two quantities whenever it is read or written, so it follows quantity changes without
 * any explicit call.
 */
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class EstoqueDespesa : EntityBase, IAggregateRoot
    {
        public Despesa Despesa { get; set; }

        [Obrigatorio]
        public Estoque Estoque { get; set; }

        [Obrigatorio]
        public decimal QuantidadeMinima { get; set; }

        [Obrigatorio]
        public decimal QuantidadeAtual { get; set; }

        [Obrigatorio]
        public StatusEstoque StatusEstoque
        {
            get { SetStatusEstoque(_statusEstoque); return _statusEstoque; }
            set 
            { 
                _statusEstoque = value; 
                // The assigned value is discarded and the status is recomputed from the
                // quantities, here and whenever the status is read.
                SetStatusEstoque(value);
            }
        }

        /// <summary>
        /// Zero or negative stock is Indisponivel. Otherwise r is the surplus over the minimum
        /// divided by 100: up to 0.1 is EstoqueBaixo, above 0.1 up to 0.5 is Normal, and above 0.5
        /// is EstoqueAlto. For example, 50 against 45 gives 0.05 (low), 100 against 70 gives 0.3
        /// (normal), and 200 against 100 gives 1.0 (high).
        /// </summary>
        void SetStatusEstoque(StatusEstoque value)
        {
            if (QuantidadeAtual <= 0)
            {
                _statusEstoque = StatusEstoque.Indisponivel;
                return;
            }

            var r = (QuantidadeAtual - QuantidadeMinima) / 100m;

            if (r <= +0.1m)
            {
                _statusEstoque = StatusEstoque.EstoqueBaixo;
                return;
            }

            if (r > +0.1m && r <= +0.5m)
            {
                _statusEstoque = StatusEstoque.Normal;
                return;
            }


            if (r > +0.5m)
            {
                _statusEstoque = StatusEstoque.EstoqueAlto;
                return;
            }
        }

        private StatusEstoque _statusEstoque;
    }
}
