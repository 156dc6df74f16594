/*
 * Fills the RecepcaoEvento call through WebServiceSefaz. The address comes from the environment
 * and state and is null where no authorizer exists; the header and body use the service name
 * RecepcaoEvento, which sets the WSDL namespace of the event sent.
 */
using Pelnerex.Sefaz.Nfe.Dominio.ObjetosValor;

namespace Pelnerex.Sefaz.Nfe.Dominio.Entidades.RecepcaoEvento
{
    /// <summary>
    /// Envio ao serviço RecepcaoEvento (NF-e 3.10): endereço, cabeçalho nfeCabecMsg e corpo nfeDadosMsg.
    /// </summary>
    public class EnvEventoCancNfeV100
    {
        public static string GetUrlRecepcaoEvento(TipoAmbiente tipoAmbiente, Uf uf)
        {
            return WebServiceSefaz.GetUrl(WebServiceSefaz.Servico.RecepcaoEvento, tipoAmbiente, uf);
        }

        public static string GetHeaderXml(Uf uf, string versaoDados)
        {
            return WebServiceSefaz.GetHeaderXml("RecepcaoEvento", uf, versaoDados);
        }

        public static string GetBodyXml(string xml)
        {
            return WebServiceSefaz.GetBodyXml("RecepcaoEvento", xml);
        }
    }
}
