/*
 * Records one stock movement of an expense item: the Estoque and Despesa involved, the movement
 * type and date, the quantity, the unit and total values, and the employee name. Pessoa,
 * EstoqueDespesa and PedidoCompra are optional links.
 */
using System;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class MovimentacaoDespesa : EntidadeBase, IAggregateRoot
    {
        public MovimentacaoDespesa() { }

        [Obrigatorio]
        public Estoque Estoque { get; set; }
        [Obrigatorio]
        public Despesa Despesa { get; set; }
        public EstoqueDespesa EstoqueDespesa { get; set; }
        [Obrigatorio]
        public TipoMovimentacao TipoMovimentacao { get; set; }
        [Obrigatorio]
        public DateTime DataMovimentacao { get; set; }
        public Pessoa Pessoa { get; set; }
        [Obrigatorio]
        public decimal Quantidade { get; set; }
        [Obrigatorio]
        public decimal ValorUnitario { get; set; }
        /// <summary>
        /// This is stored on its own. Nothing here computes it from Quantidade and ValorUnitario,
        /// so callers keep the three consistent, for example 3 × 12.50 = 37.50.
        /// </summary>
        [Obrigatorio]
        public decimal ValorTotal { get; set; }
        [Obrigatorio, TamanhoString(100), ExibirAuditoria]
        public string Funcionario { get; set; }
        public PedidoCompra PedidoCompra { get; set; }
    }
}
