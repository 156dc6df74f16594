/*
 * Answers a consultaDadosBeneficiarioWS query by sending it to the backend SOAP endpoint and
 * returning the parsed respostaConsultaDadosBeneficiarioWS. Control follows a single path:
 * configuration lookup, proxy creation, and a backend call with the serialized query. The reply
 * string is parsed into the response type, wrapped in BodyConsultaDadosBeneficiario and a
 * SoapEnvelope, and written to the HTTP response. No state lives on the class, so each request is
 * independent.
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
    /// Besides the service namespace and binding, this registers ct_identificacaoBeneficiario with
    /// the XML serializer so it can be handled where the message types refer to it.
    /// </summary>
    [WebService(Namespace = "http://ptu.daldaren.coop.br/consultadadosbeneficiario/webservices/V91_00")]
    [WebServiceBinding(Name = "ConsultaDadosBeneficiarioBinding", Namespace = "http://ptu.daldaren.coop.br/consultadadosbeneficiario/webservices/V91_00")]
    [XmlInclude(typeof(ct_identificacaoBeneficiario))]
    public class ConsultaDadosBeneficiario : System.Web.Services.WebService
    {
        /// <summary>
        /// With literal use and bare style, the consultaDadosBeneficiarioWS element is read
        /// directly as the body, and the reply is named respostaConsultaDadosBeneficiarioWS.
        /// </summary>
        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00", ElementName = "respostaConsultaDadosBeneficiarioWS")]
        public void ConsultaDadosBeneficiarioOperation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")] consultaDadosBeneficiarioWS consultaDadosBeneficiarioWS)
        {
            // Read per call; a missing key leaves the proxy with a null Url.
            string url = ConfigurationManager.AppSettings["urlWSProgress"];

            webServiceTissService webServiceTissService = new webServiceTissService { Url = url };

            string response;
            // The request is sent as XML text with the "SCS" literal as the second argument, and
            // the backend's answer is returned only in the out string.
            webServiceTissService.webServiceTiss(consultaDadosBeneficiarioWS.ToXmlString(), "SCS", out response);

            // The reply must parse as respostaConsultaDadosBeneficiarioWS, which is the same type
            // the body property below declares.
            respostaConsultaDadosBeneficiarioWS respostaConsultaDadosBeneficiarioWs = response.XmlToObject<respostaConsultaDadosBeneficiarioWS>();

            // Nesting the reply gives an envelope containing Body, which contains
            // respostaConsultaDadosBeneficiarioWS.
            SoapEnvelope<BodyConsultaDadosBeneficiario> objectWs = new SoapEnvelope<BodyConsultaDadosBeneficiario>
                                                                     {
                                                                         Body = new BodyConsultaDadosBeneficiario
                                                                                    {
                                                                                        Response = respostaConsultaDadosBeneficiarioWs
                                                                                    }
                                                                     };

            // Buffered output is cleared so the envelope alone forms the body.
            HttpContext.Current.Response.Clear();
            // The charset header and the byte encoding are both ISO-8859-1, so clients decode
            // exactly what is written.
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(objectWs.ToXmlString());
            // End stops request processing after the envelope, so nothing further is written.
            HttpContext.Current.Response.End();
        }

        /// <summary>
        /// The root is Body in the SOAP envelope namespace, and its child element carries the query
        /// result.
        /// </summary>
        [XmlRoot(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        public class BodyConsultaDadosBeneficiario
        {
            [XmlElement(ElementName = "respostaConsultaDadosBeneficiarioWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
            public respostaConsultaDadosBeneficiarioWS Response { get; set; }
        }
    }
}
