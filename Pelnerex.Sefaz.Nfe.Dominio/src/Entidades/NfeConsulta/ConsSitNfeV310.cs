/*
 * The header and body use the WSDL name NfeConsulta2, while the address is chosen with the enum
 * member NfeConsulta. Both must stay in step with WebServiceSefaz, and the address may be null for
 * a state with no authorizer.
 */
using Pelnerex.Sefaz.Nfe.Dominio.ObjetosValor;

namespace Pelnerex.Sefaz.Nfe.Dominio.Entidades.NfeConsulta
{
    /// <summary>
    /// Envio ao serviço NfeConsulta2 (NF-e 3.10): endereço, cabeçalho nfeCabecMsg e corpo nfeDadosMsg.
    /// </summary>
    public class ConsSitNfeV310
    {
        public static string GetUrlNfeConsulta(TipoAmbiente tipoAmbiente, Uf uf)
        {
            return WebServiceSefaz.GetUrl(WebServiceSefaz.Servico.NfeConsulta, tipoAmbiente, uf);
        }

        public static string GetHeaderXml(Uf uf, string versaoDados)
        {
            return WebServiceSefaz.GetHeaderXml("NfeConsulta2", uf, versaoDados);
        }

        public static string GetBodyXml(string xml)
        {
            return WebServiceSefaz.GetBodyXml("NfeConsulta2", xml);
        }
    }
}
