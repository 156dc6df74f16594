/*
 * Common header sent as the Cabecalho element by the company, IR and provider-payment roots, all
 * as strings.
 */
namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao
{
    public class Cabecalho
    {
        public string DataTransacao { get; set; }
        public string NomeOperadora { get; set; }
        public string NomeSistema { get; set; }
        public string RegistroANS { get; set; }
    }
}
