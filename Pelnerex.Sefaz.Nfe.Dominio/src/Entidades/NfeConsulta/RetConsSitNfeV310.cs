using System.Xml.Serialization;

namespace Pelnerex.Sefaz.Nfe.Dominio.Entidades.NfeConsulta
{
    /// <summary>
    /// retConsSitNFe: o retorno do serviço NfeConsulta2 tirado do Body do envelope SOAP, com todo o seu conteúdo.
    /// </summary>
    [XmlRoot("retConsSitNFe", Namespace = WebServiceSefaz.NamespaceNfe)]
    public class RetConsSitNfeV310 : RetornoSefaz
    {
        public static RetConsSitNfeV310 GetRetConsSitNFe(string envelope)
        {
            return WebServiceSefaz.GetRetorno<RetConsSitNfeV310>(envelope, "retConsSitNFe");
        }
    }
}
