/*
 * Relays an authorization request to a backend SOAP service and sends the backend's reply back as
 * a hand-built SOAP envelope. The incoming pedidoAutorizacaoWS is serialized to an XML string and
 * passed to webServiceTissService. The XML string that comes back is deserialized into
 * respostaPedidoAutorizacaoWS, placed in BodyPedidoAutorizacao inside a SoapEnvelope, and written
 * directly to the HTTP response, which is why the operation returns void. The XmlInclude
 * attributes make the two listed types known to the XML serializer.
 */
namespace Pelnerex.Dratarel.WsPtu90
{
    using System.Configuration;
    using System.Web;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using Pelnerex.Dratarel.Integracao.WebRef.Progress;
    using Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000;
    using static Pelnerex.WebService.Dominio.Servicos.ServicoSoap;
    using Fenbetec.Dominio.Extensoes;

    /// <summary>
    /// PedidoAutorizacao
    /// </summary>
    [WebServiceBinding(Name = "PedidoAutorizacaoBinding", Namespace = "http://ptu.daldaren.coop.br/pedidoautorizacao/webservices/V90_00")]
    [WebService(Namespace = "http://ptu.daldaren.coop.br/pedidoautorizacao/webservices/V90_00")]
    [XmlInclude(typeof(ct_respostaPedidoServico))]
    [XmlInclude(typeof(ct_identificacaoBeneficiario))]
    public class PedidoAutorizacao : System.Web.Services.WebService
    {
        /// <summary>
        /// Define the default WSDL operation to process incoming calls
        /// </summary>
        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: XmlElement("respostaPedidoAutorizacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
        public void PedidoAutorizacaoOperation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")] pedidoAutorizacaoWS pedidoAutorizacaoWS)
        {
            string endpoint = ConfigurationManager.AppSettings["urlWSProgress"];
            var client = new webServiceTissService();
            client.Url = endpoint;

            string stringFromProgress;
            // The reply arrives only through the out string, and the second argument is passed as
            // a fixed value on every call.
            client.webServiceTiss(pedidoAutorizacaoWS.ToXmlString(), "SCS", out stringFromProgress);
            var respostaPedidoAutorizacaoWS = stringFromProgress.XmlToObject<respostaPedidoAutorizacaoWS>();
            var soapEnvelope = new SoapEnvelope<BodyPedidoAutorizacao>()
            {
                Body = new BodyPedidoAutorizacao()
                {
                    Response = respostaPedidoAutorizacaoWS,
                },
            };

            // Clear discards anything already buffered, so the envelope written below is the whole
            // response body.
            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            // ContentEncoding decides how Write turns the string into bytes, and it names the same
            // encoding as Charset so the declared encoding and the actual one agree.
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(soapEnvelope.ToXmlString());
            // End stops the request here, so nothing further from the web service framework is
            // added after the manual envelope.
            HttpContext.Current.Response.End();
        }
    }

    [XmlRoot("Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class BodyPedidoAutorizacao
    {
        [XmlElement("respostaPedidoAutorizacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
        public respostaPedidoAutorizacaoWS Response { get; set; }
    }
}
