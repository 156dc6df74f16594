/*
 * Handles a consultaA1100WS query by sending it to the backend SOAP endpoint and returning the
 * backend's respostaA1100WS answer to the caller. The incoming message is serialized to XML text
 * and passed with the "SCS" argument to the webServiceTissService proxy. The reply text is parsed
 * and wrapped in BodyConsultaA1100 inside a SoapEnvelope. The result is then written by hand to
 * the HTTP response as ISO-8859-1 XML, and the response is ended.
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
    /// The service and binding namespaces are specific to ConsultaA1100, while message elements use
    /// the common V91_00 schema namespace.
    /// </summary>
    [WebService(Namespace = "http://ptu.daldaren.coop.br/ConsultaA1100/webservices/V91_00")]
    [WebServiceBinding(Name = "ConsultaA1100Binding", Namespace = "http://ptu.daldaren.coop.br/ConsultaA1100/webservices/V91_00")]
    public class ConsultaA1100 : System.Web.Services.WebService
    {
        /// <summary>
        /// The return attribute names the reply element respostaA1100WS, matching the element name
        /// in BodyConsultaA1100.
        /// </summary>
        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00", ElementName = "respostaA1100WS")]
        public void ConsultaA1100Operation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")] consultaA1100WS consultaA1100WS)
        {
            // This is looked up on each request; a missing key yields null for the proxy's Url.
            string url = ConfigurationManager.AppSettings["urlWSProgress"];

            // The proxy is created per request, and its Url is set before any call is made on it.
            webServiceTissService webServiceTissService = new webServiceTissService { Url = url };

            string response;
            // The serialized query is sent as a string, and the backend's XML answer comes back
            // through the out parameter.
            webServiceTissService.webServiceTiss(consultaA1100WS.ToXmlString(), "SCS", out response);

            // The backend reply is read as the A1100 response, and that is the type placed in the
            // body below.
            respostaA1100WS respostaA1100Ws = response.XmlToObject<respostaA1100WS>();

            // If the reply type changes, this envelope's body type and the element attribute on
            // BodyConsultaA1100 must change with it.
            SoapEnvelope<BodyConsultaA1100> objectWs = new SoapEnvelope<BodyConsultaA1100>
                                                                     {
                                                                         Body = new BodyConsultaA1100
                                                                                    {
                                                                                        Response = respostaA1100Ws
                                                                                    }
                                                                     };

            // The response is cleared, encoded as ISO-8859-1 and typed as text/xml before the
            // envelope is written, so the headers match the bytes that follow.
            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(objectWs.ToXmlString());
            // Ending the response makes the written envelope the entire reply.
            HttpContext.Current.Response.End();
        }

        /// <summary>
        /// SOAP Body wrapper, whose child element is named respostaA1100WS.
        /// </summary>
        [XmlRoot(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        public class BodyConsultaA1100
        {
            /// <summary>
            /// The property type and the element name must both match the parsed reply type above.
            /// </summary>
            [XmlElement(ElementName = "respostaA1100WS", Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
            public respostaA1100WS Response { get; set; }
        }
    }
}
