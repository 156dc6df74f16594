/*
 * Answers a statusTransacaoWS query by forwarding it as XML to the backend service configured
 * under urlWSProgress and returning the backend's respostaStatusTransacaoWS. The response object
 * travels through BodyStatusTransacao and a SoapEnvelope and is serialized once more. It replaces
 * the framework's normal output because the method writes and ends the HTTP response itself.
 */
using Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Fenbetec.Dominio.Extensoes;
using System.Configuration;
using Pelnerex.Dratarel.Integracao.WebRef.Progress;
using static Pelnerex.WebService.Dominio.Servicos.ServicoSoap;

namespace Pelnerex.Dratarel.WsPtu91
{
    [WebService(Namespace = "http://ptu.daldaren.coop.br/statustransacao/webservices/V91_00")]
    [WebServiceBinding(Name = "StatusTransacaoBinding", Namespace = "http://ptu.daldaren.coop.br/statustransacao/webservices/V91_00")]
    [XmlInclude(typeof(ct_servico))]
    [XmlInclude(typeof(ct_respostaPedidoServico))]
    public class StatusTransacao : System.Web.Services.WebService
    {
        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal,
            ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("respostaStatusTransacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
        public void StatusTransacaoOperation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")] statusTransacaoWS statusTransacaoWS)
        {
            // AppSettings yields null when urlWSProgress is missing, and that null is assigned to
            // the proxy's Url as is.
            string url = ConfigurationManager.AppSettings["urlWSProgress"];
            webServiceTissService ws = new webServiceTissService() { Url = url };
            string respostaProgress;
            // The call is synchronous: the method blocks until the backend responds, and
            // respostaProgress is only assigned once it returns.
            ws.webServiceTiss(statusTransacaoWS.ToXmlString(), "SCS", out respostaProgress);

            respostaStatusTransacaoWS responseMsg = respostaProgress.XmlToObject<respostaStatusTransacaoWS>();

            SoapEnvelope<BodyStatusTransacao> soapEnvelope = new SoapEnvelope<BodyStatusTransacao>
            {
                Body = new BodyStatusTransacao
                {
                    Response = responseMsg
                }
            };

            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(soapEnvelope.ToXmlString());
            // End must stay last, because it ends the request and any statement placed after it
            // would not run.
            HttpContext.Current.Response.End();
        }
    }

    [XmlRoot(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class BodyStatusTransacao
    {
        /// <summary>
        /// This element name and namespace are what the caller sees as the child of the SOAP Body.
        /// </summary>
        [XmlElement(ElementName = "respostaStatusTransacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
        public respostaStatusTransacaoWS Response { get; set; }
    }
}
