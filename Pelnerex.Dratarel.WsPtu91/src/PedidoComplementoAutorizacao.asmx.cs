/*
 * Handles a pedidoComplementoAutorizacaoWS request. The incoming object is serialized to XML and
 * sent through the backend SOAP proxy at the urlWSProgress address, and the backend's text reply
 * is turned back into an object and emitted as the SOAP response. The reply is parsed as
 * respostaPedidoAutorizacaoWS, the same type the authorization operation answers with, and reaches
 * the caller through BodyPedidoComplementoAutorizacao inside a SoapEnvelope.
 */
using Pelnerex.Dratarel.Integracao.WebRef.Progress;
using Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100;
using static Pelnerex.WebService.Dominio.Servicos.ServicoSoap;
using Fenbetec.Dominio.Extensoes;
using System.Configuration;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.WsPtu91
{

    /// <summary>
    /// The XmlInclude attributes below register ct_respostaPedidoServico and
    /// ct_identificacaoBeneficiario with the XML serializer, so those types are recognized in the
    /// messages this service handles.
    /// </summary>
    [WebService(Namespace = "http://ptu.daldaren.coop.br/pedidocomplementoautorizacao/webservices/V91_00")]
    [WebServiceBinding(Name = "PedidoComplementoAutorizacaoBinding", Namespace = "http://ptu.daldaren.coop.br/pedidocomplementoautorizacao/webservices/V91_00")]
    [XmlInclude(typeof(ct_respostaPedidoServico))]
    [XmlInclude(typeof(ct_identificacaoBeneficiario))]
    public class PedidoComplementoAutorizacao : System.Web.Services.WebService
    {
        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal,
            ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("respostaPedidoAutorizacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
        public void PedidoComplementoAutorizacaoOperation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")] pedidoComplementoAutorizacaoWS pedidoComplementoAutorizacaoWS)
        {
            string url = ConfigurationManager.AppSettings["urlWSProgress"];
            webServiceTissService ws = new webServiceTissService() { Url = url };
            string respostaProgress;
            ws.webServiceTiss(pedidoComplementoAutorizacaoWS.ToXmlString(), "SCS", out respostaProgress);

            // The out string is expected to hold a respostaPedidoAutorizacaoWS document, and the
            // parsed object is forwarded to the caller unchanged.
            respostaPedidoAutorizacaoWS responseMsg = respostaProgress.XmlToObject<respostaPedidoAutorizacaoWS>();

            SoapEnvelope<BodyPedidoComplementoAutorizacao> soapEnvelope = new SoapEnvelope<BodyPedidoComplementoAutorizacao>
            {
                Body = new BodyPedidoComplementoAutorizacao
                {
                    Response = responseMsg
                }
            };

            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(soapEnvelope.ToXmlString());
            // End sends the buffered envelope and halts the request, so the web-service framework
            // does not serialize a return value of its own afterwards.
            HttpContext.Current.Response.End();
        }
    }

    [XmlRoot(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class BodyPedidoComplementoAutorizacao
    {
        [XmlElement(ElementName = "respostaPedidoAutorizacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
        public respostaPedidoAutorizacaoWS Response { get; set; }
    }
}
