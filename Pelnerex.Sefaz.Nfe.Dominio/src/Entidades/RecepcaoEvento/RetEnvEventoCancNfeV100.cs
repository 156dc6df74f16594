using System.Xml.Serialization;

namespace Pelnerex.Sefaz.Nfe.Dominio.Entidades.RecepcaoEvento
{
    /// <summary>
    /// retEnvEvento: o retorno do serviço RecepcaoEvento tirado do Body do envelope SOAP, com todo o seu conteúdo.
    /// </summary>
    [XmlRoot("retEnvEvento", Namespace = WebServiceSefaz.NamespaceNfe)]
    public class RetEnvEventoCancNfeV100 : RetornoSefaz
    {
        public static RetEnvEventoCancNfeV100 GetRetEnvEvento(string envelope)
        {
            return WebServiceSefaz.GetRetorno<RetEnvEventoCancNfeV100>(envelope, "retEnvEvento");
        }
    }
}
