/*
 * Stock entry that links a Despesa to an Estoque and holds minimum and current quantities. Its
 * StatusEstoque is recomputed from those two quantities on every read and every write, so the
 * status returned always matches the current quantities.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class EstoqueDespesa : EntidadeBase, IAggregateRoot
    {
        private StatusEstoque _statusEstoque;

        public EstoqueDespesa() { }
        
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
            get
            {
                // Recomputing on read means a quantity changed after the last assignment is still
                // reflected here.
                SetStatusEstoque(_statusEstoque);
                return _statusEstoque;
            }
            set
            {
                _statusEstoque = value;
                SetStatusEstoque(value);
            }
        }

        /// <summary>
        /// The incoming value is ignored; status is derived from QuantidadeAtual and
        /// QuantidadeMinima whenever the status is assigned or read.
        /// </summary>
        private void SetStatusEstoque(StatusEstoque value)
        {
            // Zero or negative stock is Indisponivel whatever the minimum is.
            if(QuantidadeAtual <= 0)
            {
                this._statusEstoque = StatusEstoque.Indisponivel;
            } 
            else
            {
                // Example: atual 80, minima 20 gives (80-20)/100 = 0.6, so EstoqueAlto; atual 25
                // gives 0.05, EstoqueBaixo.
                var fator = (QuantidadeAtual - QuantidadeMinima) / 100;
                // The surplus is divided by 100, not by the minimum, so the limits are fixed
                // amounts. A surplus of 10 units or less, including stock below the minimum, is
                // EstoqueBaixo.
                if(fator <= 0.1m)
                {
                    this._statusEstoque = StatusEstoque.EstoqueBaixo;
                } else if(fator > 0.1m && fator <= 0.5m)
                {
                    // Surplus above 10 and up to 50 units.
                    this._statusEstoque = StatusEstoque.Normal;
                }
                else if (fator > 0.5m)
                {
                    // Surplus above 50 units.
                    this._statusEstoque = StatusEstoque.EstoqueAlto;
                }
            }
        }
    }
}
