// Cliente SOAP 1.1 escrito à mão (no lugar da saída do wsdl) da operação tissSolicitacaoProcedimento do padrão TISS 3.03.01,
// como a declaram os .asmx do gateway: SOAPAction "", literal, parâmetro e retorno Bare no namespace dos schemas TISS.
// Os tipos de envio e retorno são os do 018 (TissV30301); as subclasses abaixo, anônimas e sem XmlRoot como as do
// wsdl, recebem de Util.Serialize<T> a raiz sem namespace e entregam a SerializePadraoTiss<T> o elemento pelo nome.
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Pelnerex.LorlaTec.Integracao.WsDratarel30301.SolicitacaoProcedimento
{
    [WebServiceBinding(Name = "tissSolicitacaoProcedimento_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaoprocedimento/v30301")]
    public class tissSolicitacaoProcedimento : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("autorizacaoProcedimentoWS", Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
        public autorizacaoProcedimentoWS tissSolicitacaoProcedimento_Operation([XmlElement(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] solicitacaoProcedimentoWS solicitacaoProcedimentoWS)
        {
            return (autorizacaoProcedimentoWS)Invoke("tissSolicitacaoProcedimento_Operation", new object[] { solicitacaoProcedimentoWS })[0];
        }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
    public class solicitacaoProcedimentoWS : Ans.Tiss.Dominio.Entidades.TissV30301.solicitacaoProcedimentoWS
    {
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
    public class autorizacaoProcedimentoWS : Ans.Tiss.Dominio.Entidades.TissV30301.autorizacaoProcedimentoWS
    {
    }
}
