// Cliente SOAP 1.1 escrito à mão (no lugar da saída do wsdl) da operação tissCancelaGuia do padrão TISS 3.02.01,
// como a declaram os .asmx do gateway: SOAPAction "", literal, parâmetro e retorno Bare no namespace dos schemas TISS.
// Os tipos de envio e retorno são os do 018 (TissV30201); as subclasses abaixo, anônimas e sem XmlRoot como as do
// wsdl, recebem de Util.Serialize<T> a raiz sem namespace e entregam a SerializePadraoTiss<T> o elemento pelo nome.
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Pelnerex.LorlaTec.Integracao.WsDratarel30201.CancelaGuia
{
    [WebServiceBinding(Name = "tissCancelaGuia_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisscancelaguia/v30201")]
    public class tissCancelaGuia : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("reciboCancelaGuiaWS", Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
        public reciboCancelaGuiaWS tissCancelaGuia_Operation([XmlElement(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] cancelaGuiaWS cancelaGuiaWS)
        {
            return (reciboCancelaGuiaWS)Invoke("tissCancelaGuia_Operation", new object[] { cancelaGuiaWS })[0];
        }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
    public class cancelaGuiaWS : Ans.Tiss.Dominio.Entidades.TissV30201.cancelaGuiaWS
    {
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
    public class reciboCancelaGuiaWS : Ans.Tiss.Dominio.Entidades.TissV30201.reciboCancelaGuiaWS
    {
    }
}
