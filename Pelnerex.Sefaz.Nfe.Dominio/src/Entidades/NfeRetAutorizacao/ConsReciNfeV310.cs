/*
 * Fills the NfeRetAutorizacao call through WebServiceSefaz. The address comes from the environment
 * and state and is null where no authorizer exists; the header and body use the service name
 * NfeRetAutorizacao, which sets their WSDL namespace.
 */
using Pelnerex.Sefaz.Nfe.Dominio.ObjetosValor;

namespace Pelnerex.Sefaz.Nfe.Dominio.Entidades.NfeRetAutorizacao
{
    /// <summary>
    /// Envio ao serviço NfeRetAutorizacao (NF-e 3.10): endereço, cabeçalho nfeCabecMsg e corpo nfeDadosMsg.
    /// </summary>
    public class ConsReciNfeV310
    {
        public static string GetUrlNfeRetAutorizacao(TipoAmbiente tipoAmbiente, Uf uf)
        {
            return WebServiceSefaz.GetUrl(WebServiceSefaz.Servico.NfeRetAutorizacao, tipoAmbiente, uf);
        }

        public static string GetHeaderXml(Uf uf, string versaoDados)
        {
            return WebServiceSefaz.GetHeaderXml("NfeRetAutorizacao", uf, versaoDados);
        }

        public static string GetBodyXml(string xml)
        {
            return WebServiceSefaz.GetBodyXml("NfeRetAutorizacao", xml);
        }
    }
}
