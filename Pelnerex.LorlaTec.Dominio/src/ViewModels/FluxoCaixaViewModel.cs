/*
 * One cash-flow row per movement date string. It holds counts and sums of expenses and revenues, a
 * total, and the opening and closing balances, all stored as given and not computed here.
 */
namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class FluxoCaixaViewModel
    {
        public string DataMovimentacao { get; set; }
        public int QuantidadeDespesas { get; set; }
        public decimal ValorDespesas { get; set; }
        public int QuantidadeReceitas { get; set; }
        public decimal ValorReceitas { get; set; }
        public decimal ValorTotal { get; set; }
        public decimal ValorFinal { get; set; }
        public decimal ValorInicial { get; set; }
    }
}
