/*
 * Relays a autorizacaoOrdemServicoWS request to a backend SOAP endpoint and answers with the
 * backend's confirmacaoWS reply inside a SOAP envelope. The request object is turned into an XML
 * string and sent through the webServiceTissService proxy. The reply string is parsed into
 * confirmacaoWS, placed in the nested Body type and written straight to the HTTP response as
 * ISO-8859-1. Each call reads the URL setting and builds its own proxy, so no state is shared
 * between requests.
 */
namespace Pelnerex.Dratarel.WsPtu91
{
    using System.Configuration;
    using System.Web;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    using Pelnerex.Dratarel.Integracao.WebRef.Progress;
    using Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100;
    using static Pelnerex.WebService.Dominio.Servicos.ServicoSoap;

    using Fenbetec.Dominio.Extensoes;

    /// <summary>
    /// The XmlInclude attributes make ct_servico and ct_respostaPedidoServico known to the XML
    /// serializer for this service, so those types can be read and written where the message types
    /// refer to them.
    /// </summary>
    [WebService(Namespace = "http://ptu.daldaren.coop.br/autorizacaoordemservico/webservices/V91_00")]
    [WebServiceBinding(Name = "autorizacaoOrdemServicoBinding", Namespace = "http://ptu.daldaren.coop.br/autorizacaoordemservico/webservices/V91_00")]
    [XmlInclude(typeof(ct_servico))]
    [XmlInclude(typeof(ct_respostaPedidoServico))]
    public class autorizacaoOrdemServico : System.Web.Services.WebService
    {
        /// <summary>
        /// With literal use and bare parameter style, the SOAP body carries the
        /// autorizacaoOrdemServicoWS element itself, with no wrapper element named after the
        /// method.
        /// </summary>
        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00", ElementName = "confirmacaoWS")]
        public void autorizacaoOrdemServicoOperation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")] autorizacaoOrdemServicoWS autorizacaoOrdemServicoWS)
        {
            // Read on every call; if the key is absent, AppSettings gives null and that null
            // becomes the proxy's Url.
            string url = ConfigurationManager.AppSettings["urlWSProgress"];

            webServiceTissService webServiceTissService = new webServiceTissService { Url = url };

            string response;
            // The backend's reply comes back only through the out parameter as raw XML text, and
            // it is handed to XmlToObject unchanged.
            webServiceTissService.webServiceTiss(autorizacaoOrdemServicoWS.ToXmlString(), "SCS", out response);

            confirmacaoWS confirmacaoWs = response.XmlToObject<confirmacaoWS>();

            SoapEnvelope<BodyAutorizacaoOrdemServico> objectWs = new SoapEnvelope<BodyAutorizacaoOrdemServico>
                                                                     {
                                                                         Body = new BodyAutorizacaoOrdemServico
                                                                                    {
                                                                                        Response = confirmacaoWs
                                                                                    }
                                                                     };

            // Clear drops anything already buffered, so the envelope is the only body content, and
            // charset and encoding are set before Write so the header and the bytes agree.
            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(objectWs.ToXmlString());
            // End sends the buffered envelope and stops the request, in ASP.NET by raising
            // ThreadAbortException, so no further output follows it.
            HttpContext.Current.Response.End();
        }

        /// <summary>
        /// Serialized as the SOAP Body element in the envelope namespace, with the confirmacaoWS
        /// reply as its child in the V91_00 schema namespace.
        /// </summary>
        [XmlRoot(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        public class BodyAutorizacaoOrdemServico
        {
            [XmlElement(ElementName = "confirmacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
            public confirmacaoWS Response { get; set; }
        }
    }
}
