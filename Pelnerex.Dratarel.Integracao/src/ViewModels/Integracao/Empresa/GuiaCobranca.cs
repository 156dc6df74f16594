/*
 * One guide line billed to a beneficiary: event date, procedure code, provider and value, all kept
 * as text.
 */
namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Empresa
{
    public class GuiaCobranca
    {
        public string NumeroGuia { get; set; }
        public string DataEvento { get; set; }
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public string Tipo { get; set; }
        public string Prestador { get; set; }
        public string Valor { get; set; }
    }
}
