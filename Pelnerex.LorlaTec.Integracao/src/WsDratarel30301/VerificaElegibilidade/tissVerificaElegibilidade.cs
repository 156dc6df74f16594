// Cliente SOAP 1.1 escrito à mão (no lugar da saída do wsdl) da operação tissVerificaElegibilidade do padrão TISS 3.03.01,
// como a declaram os .asmx do gateway: SOAPAction "", literal, parâmetro e retorno Bare no namespace dos schemas TISS.
// Os tipos de envio e retorno são os do 018 (TissV30301); as subclasses abaixo, anônimas e sem XmlRoot como as do
// wsdl, recebem de Util.Serialize<T> a raiz sem namespace e entregam a SerializePadraoTiss<T> o elemento pelo nome.
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Pelnerex.LorlaTec.Integracao.WsDratarel30301.VerificaElegibilidade
{
    [WebServiceBinding(Name = "tissVerificaElegibilidade_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tissverificaelegibilidade/v30301")]
    public class tissVerificaElegibilidade : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("respostaElegibilidadeWS", Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
        public respostaElegibilidadeWS tissVerificaElegibilidade_Operation([XmlElement(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] pedidoElegibilidadeWS pedidoElegibilidadeWS)
        {
            return (respostaElegibilidadeWS)Invoke("tissVerificaElegibilidade_Operation", new object[] { pedidoElegibilidadeWS })[0];
        }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
    public class pedidoElegibilidadeWS : Ans.Tiss.Dominio.Entidades.TissV30301.pedidoElegibilidadeWS
    {
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
    public class respostaElegibilidadeWS : Ans.Tiss.Dominio.Entidades.TissV30301.respostaElegibilidadeWS
    {
    }
}
