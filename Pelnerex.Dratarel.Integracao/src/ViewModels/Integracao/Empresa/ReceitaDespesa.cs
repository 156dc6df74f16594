/*
 * One receipt or expense line of a beneficiary, with the amount as text.
 */
namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Empresa
{
    public class ReceitaDespesa
    {
        public string Tipo { get; set; }
        public string Descricao { get; set; }
        public string Valor { get; set; }
    }
}
