/*
 * Forwards an ordemServicoWS message to the backend SOAP endpoint and returns the backend's
 * respostaOrdemServicoWS answer. The operation reads the endpoint URL from configuration, builds a
 * proxy and sends the serialized message as XML text. It then parses the returned text, wraps it
 * in BodyOrdemServico inside a SoapEnvelope and writes it to the HTTP response as ISO-8859-1
 * text/xml. BodyOrdemServico is a namespace-level type beside the service class.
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

    [WebService(Namespace = "http://ptu.daldaren.coop.br/ordemservico/webservices/V91_00")]
    [WebServiceBinding(Name = "OrdemServicoBinding", Namespace = "http://ptu.daldaren.coop.br/ordemservico/webservices/V91_00")]
    public class OrdemServico : System.Web.Services.WebService
    {
        /// <summary>
        /// Bare, literal binding: the body element is ordemServicoWS itself, and the reply element
        /// is named respostaOrdemServicoWS.
        /// </summary>
        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00", ElementName = "respostaOrdemServicoWS")]
        public void OrdemServicoOperation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")] ordemServicoWS ordemServicoWS)
        {
            // Looked up per request; an absent key gives the proxy a null Url.
            string url = ConfigurationManager.AppSettings["urlWSProgress"];

            webServiceTissService webServiceTissService = new webServiceTissService { Url = url };

            string response;
            // The "SCS" literal is passed unchanged, and the backend's answer is returned in the
            // out string.
            webServiceTissService.webServiceTiss(ordemServicoWS.ToXmlString(), "SCS", out response);

            // The local variable has the same name as its type; later uses of the name here refer
            // to the variable.
            respostaOrdemServicoWS respostaOrdemServicoWS = response.XmlToObject<respostaOrdemServicoWS>();

            // The envelope holds BodyOrdemServico, which in turn holds the parsed reply.
            SoapEnvelope<BodyOrdemServico> objectWs = new SoapEnvelope<BodyOrdemServico>
                                                                     {
                                                                         Body = new BodyOrdemServico
                                                                                    {
                                                                                        Response = respostaOrdemServicoWS
                                                                                    }
                                                                     };

            // Buffered content is cleared before the envelope is written, so the envelope is the
            // only body content.
            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(objectWs.ToXmlString());
            // Ending the response stops processing, so the envelope is the complete reply.
            HttpContext.Current.Response.End();
        }
    }

    /// <summary>
    /// The XmlRoot places this type as the Body element in the SOAP envelope namespace, with the
    /// reply as its child in the V91_00 schema namespace.
    /// </summary>
    [XmlRoot(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class BodyOrdemServico
    {
        [XmlElement(ElementName = "respostaOrdemServicoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
        public respostaOrdemServicoWS Response { get; set; }
    }
}
