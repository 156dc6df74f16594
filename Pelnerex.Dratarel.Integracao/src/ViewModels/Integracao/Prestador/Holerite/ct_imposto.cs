/*
 * One tax line of a pay slip. The @ lets the keyword base serve as member and element name.
 */
namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite
{
    public class ct_imposto
    {
        public string descricao { get; set; }
        public decimal @base { get; set; }
        public decimal valor { get; set; }
    }
}
