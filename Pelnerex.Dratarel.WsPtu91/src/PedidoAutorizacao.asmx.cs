/*
 * Accepts a pedidoAutorizacaoWS request over SOAP and relays it as an XML string to the backend
 * service configured under urlWSProgress. It then returns that backend's answer to the caller. The
 * reply string is parsed into respostaPedidoAutorizacaoWS and wrapped in BodyPedidoAutorizacao
 * inside a SoapEnvelope. It is written straight to the HTTP response, so the ASMX pipeline never
 * produces a response of its own.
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

    [WebService(Namespace = "http://ptu.daldaren.coop.br/pedidoautorizacao/webservices/V91_00")]
    [WebServiceBinding(Name = "PedidoAutorizacaoBinding", Namespace = "http://ptu.daldaren.coop.br/pedidoautorizacao/webservices/V91_00")]
    [XmlInclude(typeof(ct_respostaPedidoServico))]
    [XmlInclude(typeof(ct_identificacaoBeneficiario))]
    public class PedidoAutorizacao : System.Web.Services.WebService
    {        
        /// <summary>
        /// Bare literal style means the pedidoAutorizacaoWS element sits directly under the
        /// incoming SOAP Body, with no wrapper element named after the operation.
        /// </summary>
        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal,
            ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("respostaPedidoAutorizacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
        public void PedidoAutorizacaoOperation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")] pedidoAutorizacaoWS pedidoAutorizacaoWS)
        {
            string url = ConfigurationManager.AppSettings["urlWSProgress"];
            webServiceTissService ws = new webServiceTissService() { Url = url};
            string respostaProgress;
            // The request crosses as serialized XML text. The constant "SCS" is passed unchanged,
            // and the backend's reply arrives only through the out string.
            ws.webServiceTiss(pedidoAutorizacaoWS.ToXmlString(), "SCS", out respostaProgress);

            respostaPedidoAutorizacaoWS responseMsg = respostaProgress.XmlToObject<respostaPedidoAutorizacaoWS>();

            SoapEnvelope<BodyPedidoAutorizacao> soapEnvelope = new SoapEnvelope<BodyPedidoAutorizacao>
            {
                Body = new BodyPedidoAutorizacao
                {
                    Response = responseMsg
                }
            };

            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            // ContentEncoding controls how Write turns characters into bytes, while Charset only
            // labels the header. Both name ISO-8859-1 so the caller decodes accented text as it
            // was written.
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(soapEnvelope.ToXmlString());
            HttpContext.Current.Response.End();
        }
    }

    [XmlRoot(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class BodyPedidoAutorizacao
    {
        [XmlElement(ElementName = "respostaPedidoAutorizacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
        public respostaPedidoAutorizacaoWS Response { get; set; }
    }
}
