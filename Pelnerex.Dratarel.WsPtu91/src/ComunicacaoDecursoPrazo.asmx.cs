/*
 * Passes a comunicacaoDecursoPrazoWS message to the backend SOAP endpoint and sends the backend's
 * confirmacaoWS back to the caller. The flow runs in a fixed order. The proxy URL comes from
 * configuration, the message is serialized to XML text for the proxy call, and the reply text is
 * parsed into confirmacaoWS. That object is wrapped in BodyComunicacaoDecursoPrazo inside a
 * SoapEnvelope and written by hand to the HTTP response as ISO-8859-1 XML.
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
    /// Both attributes use the comunicacaoDecursoPrazo webservices namespace, while message
    /// elements use the shared V91_00 schema namespace.
    /// </summary>
    [WebService(Namespace = "http://ptu.daldaren.coop.br/comunicacaoDecursoPrazo/webservices/V91_00")]
    [WebServiceBinding(Name = "comunicacaoDecursoPrazoBinding", Namespace = "http://ptu.daldaren.coop.br/comunicacaoDecursoPrazo/webservices/V91_00")]
    public class comunicacaoDecursoPrazo : System.Web.Services.WebService
    {
        /// <summary>
        /// Although the method returns void, the reply element is named confirmacaoWS by the return
        /// attribute, and the body written below uses that same element name.
        /// </summary>
        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00", ElementName = "confirmacaoWS")]
        public void comunicacaoDecursoPrazoOperation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")] comunicacaoDecursoPrazoWS comunicacaoDecursoPrazoWS)
        {
            // The URL is looked up on each call rather than cached in this class.
            string url = ConfigurationManager.AppSettings["urlWSProgress"];

            webServiceTissService webServiceTissService = new webServiceTissService { Url = url };

            string response;
            // The request goes out as an XML string, not as a typed object, so the backend
            // receives whatever ToXmlString produces for comunicacaoDecursoPrazoWS.
            webServiceTissService.webServiceTiss(comunicacaoDecursoPrazoWS.ToXmlString(), "SCS", out response);

            confirmacaoWS confirmacaoWs = response.XmlToObject<confirmacaoWS>();

            // The envelope wraps the body, which wraps the parsed reply, giving Body containing
            // confirmacaoWS.
            SoapEnvelope<BodyComunicacaoDecursoPrazo> objectWs = new SoapEnvelope<BodyComunicacaoDecursoPrazo>
                                                                     {
                                                                         Body = new BodyComunicacaoDecursoPrazo
                                                                                    {
                                                                                        Response = confirmacaoWs
                                                                                    }
                                                                     };

            HttpContext.Current.Response.Clear();
            // Charset sets the header value and ContentEncoding sets how the string is turned into
            // bytes. Both are ISO-8859-1, so they agree.
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            HttpContext.Current.Response.ContentType = "text/xml";
            // The whole envelope is serialized in one string and written in a single call.
            HttpContext.Current.Response.Write(objectWs.ToXmlString());
            HttpContext.Current.Response.End();
        }

        [XmlRoot(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        public class BodyComunicacaoDecursoPrazo
        {
            /// <summary>
            /// The element name and namespace here fix how the reply appears inside the Body
            /// element.
            /// </summary>
            [XmlElement(ElementName = "confirmacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
            public confirmacaoWS Response { get; set; }
        }
    }
}
