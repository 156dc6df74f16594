/*
 * Forwards a comunicacaoInternacaoAltaWS message to the backend SOAP endpoint and replies with the
 * backend's confirmacaoWS in a SOAP envelope. The web method runs one linear path: read the
 * configured URL, build a proxy, send the serialized message, parse the reply text, wrap it in
 * BodyComunicacaoInternacaoAlta and write it to the HTTP response. The output is text/xml in
 * ISO-8859-1, written directly rather than through the method's return value.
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
    /// The XmlInclude registers ct_identificacaoBeneficiario with the serializer for this service,
    /// so that type is recognized where the message types refer to it.
    /// </summary>
    [WebService(Namespace = "http://ptu.daldaren.coop.br/comunicacaoInternacaoAlta/webservices/V91_00")]
    [WebServiceBinding(Name = "comunicacaoInternacaoAltaBinding", Namespace = "http://ptu.daldaren.coop.br/comunicacaoInternacaoAlta/webservices/V91_00")]
    [XmlInclude(typeof(ct_identificacaoBeneficiario))]
    public class comunicacaoInternacaoAlta : System.Web.Services.WebService
    {
        /// <summary>
        /// Bare parameter style means the comunicacaoInternacaoAltaWS element is the SOAP body
        /// content, with no wrapper element.
        /// </summary>
        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00", ElementName = "confirmacaoWS")]
        public void comunicacaoInternacaoAltaOperation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")] comunicacaoInternacaoAltaWS comunicacaoInternacaoAltaWS)
        {
            // Without the urlWSProgress key, this is null and the proxy is given a null Url.
            string url = ConfigurationManager.AppSettings["urlWSProgress"];

            webServiceTissService webServiceTissService = new webServiceTissService { Url = url };

            string response;
            // The out parameter is the only channel for the backend's answer, and it is used as
            // the input to XmlToObject below.
            webServiceTissService.webServiceTiss(comunicacaoInternacaoAltaWS.ToXmlString(), "SCS", out response);

            // Parsing as confirmacaoWS assumes the backend replies with that element for this
            // operation.
            confirmacaoWS confirmacaoWs = response.XmlToObject<confirmacaoWS>();

            SoapEnvelope<BodyComunicacaoInternacaoAlta> objectWs = new SoapEnvelope<BodyComunicacaoInternacaoAlta>
                                                                     {
                                                                         Body = new BodyComunicacaoInternacaoAlta
                                                                                    {
                                                                                        Response = confirmacaoWs
                                                                                    }
                                                                     };

            // Clearing first ensures output buffered before this point is not sent ahead of the
            // envelope.
            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            // The text/xml content type is what SOAP 1.1 uses, paired with the ISO-8859-1 charset
            // set just above.
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(objectWs.ToXmlString());
            // Ending here sends the buffered envelope and stops the request, so nothing is
            // appended after it.
            HttpContext.Current.Response.End();
        }

        /// <summary>
        /// Defines the Body element in the SOAP envelope namespace, holding confirmacaoWS as its
        /// only child.
        /// </summary>
        [XmlRoot(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        public class BodyComunicacaoInternacaoAlta
        {
            [XmlElement(ElementName = "confirmacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
            public confirmacaoWS Response { get; set; }
        }
    }
}
