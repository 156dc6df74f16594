using System.Xml.Serialization;

namespace Pelnerex.Sefaz.Nfe.Dominio.Entidades.NfeRetAutorizacao
{
    /// <summary>
    /// retConsReciNFe: o retorno do serviço NfeRetAutorizacao tirado do Body do envelope SOAP, com todo o seu conteúdo.
    /// </summary>
    [XmlRoot("retConsReciNFe", Namespace = WebServiceSefaz.NamespaceNfe)]
    public class RetConsReciNfeV310 : RetornoSefaz
    {
        public static RetConsReciNfeV310 GetRetConsReciNFe(string envelope)
        {
            return WebServiceSefaz.GetRetorno<RetConsReciNfeV310>(envelope, "retConsReciNFe");
        }
    }
}
