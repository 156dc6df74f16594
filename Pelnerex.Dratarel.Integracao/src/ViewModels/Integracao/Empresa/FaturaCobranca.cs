/*
 * One invoice of the company's statement. The due date and the total travel as text.
 */
namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Empresa
{
    public class FaturaCobranca
    {
        public string Numero { get; set; }
        public string DataVencimento { get; set; }
        public string ValorTotal { get; set; }
    }
}
