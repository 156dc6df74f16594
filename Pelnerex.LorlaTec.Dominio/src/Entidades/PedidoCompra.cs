/*
 * A purchase order for a Despesa into an Estoque, with dates, quantity, values and the employee
 * name. Its status is derived rather than stored as given: assigning StatusPedido recomputes it
 * from DataPrevisaoEntrega and DataEntrega, so those dates must be set first. MovimentacaoDespesa
 * is an optional link.
 */
using System;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class PedidoCompra : EntidadeBase, IAggregateRoot
    {
        private StatusPedido _statusPedido;

        public PedidoCompra() { }

        [Obrigatorio]
        public Estoque Estoque { get; set; }

        [Obrigatorio]
        public DateTime DataPedido { get; set; }

        public Pessoa Pessoa { get; set; }

        public DateTime? DataPrevisaoEntrega { get; set; }

        public DateTime? DataEntrega { get; set; }

        [Obrigatorio]
        public StatusPedido StatusPedido
        {
            get
            {
                return _statusPedido;
            }
            set
            {
                // SetStatusPedido overwrites this right away, so the incoming value has no effect
                // on what is stored.
                _statusPedido = value;
                SetStatusPedido(value);
            }
        }



        /// <summary>
        /// The status starts at AguardandoSolicitacao, becomes AguardandoEntrega when a forecast
        /// date exists, and becomes Entregue when a delivery date exists. DataEntrega is checked
        /// last, so an order with both dates is Entregue. Changing the dates later leaves the old
        /// status until the setter runs again.
        /// </summary>
        private void SetStatusPedido(StatusPedido value)
        {
            this._statusPedido = StatusPedido.AguardandoSolicitacao;
            if (this.DataPrevisaoEntrega.HasValue)
            {
                this._statusPedido = StatusPedido.AguardandoEntrega;
            }
            if (this.DataEntrega.HasValue)
            {
                this._statusPedido = StatusPedido.Entregue;
            }
        }

        [Obrigatorio]
        public decimal ValorTotal { get; set; }

        [Obrigatorio, TamanhoString(100), ExibirAuditoria]
        public string Funcionario { get; set; }

        [Obrigatorio]
        public Despesa Despesa { get; set; }
        [Obrigatorio]
        public decimal Quantidade { get; set; }
        [Obrigatorio]
        public decimal ValorUnitario { get; set; }
        public MovimentacaoDespesa MovimentacaoDespesa { get; set; }
    }
}
