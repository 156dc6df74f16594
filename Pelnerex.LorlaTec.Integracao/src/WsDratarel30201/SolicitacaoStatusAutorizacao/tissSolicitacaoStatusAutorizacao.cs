// Cliente SOAP 1.1 escrito à mão (no lugar da saída do wsdl) da operação tissSolicitacaoStatusAutorizacao do padrão TISS 3.02.01,
// como a declaram os .asmx do gateway: SOAPAction "", literal, parâmetro e retorno Bare no namespace dos schemas TISS.
// Os tipos de envio e retorno são os do 018 (TissV30201); as subclasses abaixo, anônimas e sem XmlRoot como as do
// wsdl, recebem de Util.Serialize<T> a raiz sem namespace e entregam a SerializePadraoTiss<T> o elemento pelo nome.
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Pelnerex.LorlaTec.Integracao.WsDratarel30201.SolicitacaoStatusAutorizacao
{
    [WebServiceBinding(Name = "tissSolicitacaoStatusAutorizacao_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaostatusautorizacao/v30201")]
    public class tissSolicitacaoStatusAutorizacao : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("situacaoAutorizacaoWS", Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
        public situacaoAutorizacaoWS tissSolicitacaoStatusAutorizacao_Operation([XmlElement(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] solicitacaoStatusAutorizacaoWS solicitacaoStatusAutorizacaoWS)
        {
            return (situacaoAutorizacaoWS)Invoke("tissSolicitacaoStatusAutorizacao_Operation", new object[] { solicitacaoStatusAutorizacaoWS })[0];
        }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
    public class solicitacaoStatusAutorizacaoWS : Ans.Tiss.Dominio.Entidades.TissV30201.solicitacaoStatusAutorizacaoWS
    {
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
    public class situacaoAutorizacaoWS : Ans.Tiss.Dominio.Entidades.TissV30201.situacaoAutorizacaoWS
    {
    }
}
