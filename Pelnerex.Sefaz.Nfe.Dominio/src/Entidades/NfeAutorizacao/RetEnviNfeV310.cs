using System.Xml.Serialization;

namespace Pelnerex.Sefaz.Nfe.Dominio.Entidades.NfeAutorizacao
{
    /// <summary>
    /// retEnviNFe: o retorno do serviço NfeAutorizacao tirado do Body do envelope SOAP, com todo o seu conteúdo.
    /// </summary>
    [XmlRoot("retEnviNFe", Namespace = WebServiceSefaz.NamespaceNfe)]
    public class RetEnviNfeV310 : RetornoSefaz
    {
        public static RetEnviNfeV310 GetRetEnviNfe(string envelope)
        {
            return WebServiceSefaz.GetRetorno<RetEnviNfeV310>(envelope, "retEnviNFe");
        }
    }
}
