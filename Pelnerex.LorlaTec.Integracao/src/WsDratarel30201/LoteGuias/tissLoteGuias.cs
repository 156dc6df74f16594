// Cliente SOAP 1.1 escrito à mão (no lugar da saída do wsdl) da operação tissLoteGuias do padrão TISS 3.02.01,
// como a declaram os .asmx do gateway: SOAPAction "", literal, parâmetro e retorno Bare no namespace dos schemas TISS.
// Os tipos de envio e retorno são os do 018 (TissV30201); as subclasses abaixo, anônimas e sem XmlRoot como as do
// wsdl, recebem de Util.Serialize<T> a raiz sem namespace e entregam a SerializePadraoTiss<T> o elemento pelo nome.
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Pelnerex.LorlaTec.Integracao.WsDratarel30201.LoteGuias
{
    [WebServiceBinding(Name = "tissLoteGuias_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tissloteguias/v30201")]
    public class tissLoteGuias : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("protocoloRecebimentoWS", Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
        public protocoloRecebimentoWS tissLoteGuias_Operation([XmlElement(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] loteGuiasWS loteGuiasWS)
        {
            return (protocoloRecebimentoWS)Invoke("tissLoteGuias_Operation", new object[] { loteGuiasWS })[0];
        }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
    public class loteGuiasWS : Ans.Tiss.Dominio.Entidades.TissV30201.loteGuiasWS
    {
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
    public class protocoloRecebimentoWS : Ans.Tiss.Dominio.Entidades.TissV30201.protocoloRecebimentoWS
    {
    }
}
