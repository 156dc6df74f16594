/*
 * Passes the fixed service name NfeAutorizacao to WebServiceSefaz for the header and body, so both
 * use the same WSDL namespace. The address is chosen by the enum member and may be null for a
 * state with no authorizer.
 */
using Pelnerex.Sefaz.Nfe.Dominio.ObjetosValor;

namespace Pelnerex.Sefaz.Nfe.Dominio.Entidades.NfeAutorizacao
{
    /// <summary>
    /// Envio ao serviço NfeAutorizacao (NF-e 3.10): endereço, cabeçalho nfeCabecMsg e corpo nfeDadosMsg.
    /// </summary>
    public class EnviNfeV310
    {
        public static string GetUrlNfeAutorizacao(TipoAmbiente tipoAmbiente, Uf uf)
        {
            return WebServiceSefaz.GetUrl(WebServiceSefaz.Servico.NfeAutorizacao, tipoAmbiente, uf);
        }

        public static string GetHeaderXml(Uf uf, string versaoDados)
        {
            return WebServiceSefaz.GetHeaderXml("NfeAutorizacao", uf, versaoDados);
        }

        public static string GetBodyXml(string xml)
        {
            return WebServiceSefaz.GetBodyXml("NfeAutorizacao", xml);
        }
    }
}
