/*
 * One row of financial statistics: a description or month, a movement count, a value, separate
 * expense and revenue sums, and the movement type. No field here is derived from another.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;

namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class EstatisticaFinanceiroViewModel
    {
        public string Descricao { get; set; }
        public long QuantidadeMovimentacao { get; set; }
        public decimal Valor { get; set; }
        public decimal ValorDespesas { get; set; }
        public decimal ValorReceitas { get; set; }
        public string Mes { get; set; }
        public TipoMovimentacaoFinanceira TipoMovimentacaoFinanceira { get; set; }
    }
}
