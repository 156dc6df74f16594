/*
 * One contractor total per Tipo, with the amount kept as text.
 */
namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Empresa
{
    public class TotalContratante
    {
        public string Tipo { get; set; }
        public string Valor { get; set; }
    }
}
