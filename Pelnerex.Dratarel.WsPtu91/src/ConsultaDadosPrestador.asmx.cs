/*
 * Sends a consultaDadosPrestadorWS query on to the backend SOAP endpoint and returns the backend's
 * respostaConsultaDadosPrestadorWS in a SOAP envelope. The web method serializes the query, calls
 * the webServiceTissService proxy at the configured URL and parses the reply string. It then wraps
 * the result in BodyConsultaDadosPrestador and writes the envelope directly to the HTTP response
 * as ISO-8859-1 XML. BodyConsultaDadosPrestador is declared at namespace level, next to the
 * service class rather than inside it.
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
    /// The service and binding share the consultadadosprestador namespace, and the XmlInclude makes
    /// ct_identificacaoPrestador known to the serializer for this service.
    /// </summary>
    [WebService(Namespace = "http://ptu.daldaren.coop.br/consultadadosprestador/webservices/V91_00")]
    [WebServiceBinding(Name = "ConsultaDadosPrestadorBinding", Namespace = "http://ptu.daldaren.coop.br/consultadadosprestador/webservices/V91_00")]
    [XmlInclude(typeof(ct_identificacaoPrestador))]
    public class ConsultaDadosPrestador : System.Web.Services.WebService
    {
        /// <summary>
        /// The request element is consultaDadosPrestadorWS in the V91_00 schema namespace, taken as
        /// the body directly under the bare parameter style.
        /// </summary>
        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00", ElementName = "respostaConsultaDadosPrestadorWS")]
        public void ConsultaDadosPrestadorOperation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")] consultaDadosPrestadorWS consultaDadosPrestadorWS)
        {
            // The setting is fetched on each request, and a missing key gives null.
            string url = ConfigurationManager.AppSettings["urlWSProgress"];

            webServiceTissService webServiceTissService = new webServiceTissService { Url = url };

            string response;
            // The proxy call is synchronous, so the method waits here for the backend's reply in
            // the out string.
            webServiceTissService.webServiceTiss(consultaDadosPrestadorWS.ToXmlString(), "SCS", out response);

            // The reply text is turned into the typed response that the body class below expects.
            respostaConsultaDadosPrestadorWS respostaConsultaDadosPrestadorWs = response.XmlToObject<respostaConsultaDadosPrestadorWS>();

            // The envelope's generic argument selects the body type, so the serialized output is
            // Body containing respostaConsultaDadosPrestadorWS.
            SoapEnvelope<BodyConsultaDadosPrestador> objectWs = new SoapEnvelope<BodyConsultaDadosPrestador>
                                                                     {
                                                                         Body = new BodyConsultaDadosPrestador
                                                                                    {
                                                                                        Response = respostaConsultaDadosPrestadorWs
                                                                                    }
                                                                     };

            // Clearing, setting ISO-8859-1 for both charset and encoding, and setting the content
            // type all happen before Write, so the headers describe the bytes that follow.
            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(objectWs.ToXmlString());
            // End finishes the request right after the envelope is written, so no other output is
            // sent.
            HttpContext.Current.Response.End();
        }
    }

    /// <summary>
    /// Because this class sits at namespace level, any other type in this namespace can refer to it
    /// by its plain name.
    /// </summary>
    [XmlRoot(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class BodyConsultaDadosPrestador
    {
        [XmlElement(ElementName = "respostaConsultaDadosPrestadorWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
        public respostaConsultaDadosPrestadorWS Response { get; set; }
    }
}
