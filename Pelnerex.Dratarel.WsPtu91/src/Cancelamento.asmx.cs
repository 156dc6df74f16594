/*
 * Forwards a cancelamentoWS request to the backend SOAP endpoint and returns its confirmacaoWS
 * answer inside a SOAP envelope. The incoming object is serialized to XML text and passed to the
 * webServiceTissService proxy. The text that comes back is parsed into confirmacaoWS and nested in
 * BodyCancelamento. The wrapped envelope is then written directly to the HTTP response in
 * ISO-8859-1 instead of being returned from the method.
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

    [WebService(Namespace = "http://ptu.daldaren.coop.br/cancelamento/webservices/V91_00")]
    [WebServiceBinding(Name = "CancelamentoBinding", Namespace = "http://ptu.daldaren.coop.br/cancelamento/webservices/V91_00")]
    public class Cancelamento : System.Web.Services.WebService
    {
        /// <summary>
        /// Bare, literal binding: the request body element is cancelamentoWS itself, matched by
        /// element name in the V91_00 schema namespace.
        /// </summary>
        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00", ElementName = "confirmacaoWS")]
        public void CancelamentoOperation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")] cancelamentoWS cancelamentoWS)
        {
            // A missing urlWSProgress key gives null here, and that value is assigned to the proxy
            // unchanged.
            string url = ConfigurationManager.AppSettings["urlWSProgress"];

            // A new proxy is built for each request, so no connection settings persist between
            // calls.
            webServiceTissService webServiceTissService = new webServiceTissService { Url = url };

            string response;
            // The second argument is the same "SCS" literal used by the other operations in this
            // service set. The reply arrives through the out parameter.
            webServiceTissService.webServiceTiss(cancelamentoWS.ToXmlString(), "SCS", out response);

            // The reply must parse as confirmacaoWS. How an empty or unexpected reply is handled
            // depends on XmlToObject.
            confirmacaoWS confirmacaoWs = response.XmlToObject<confirmacaoWS>();

            SoapEnvelope<BodyCancelamento> objectWs = new SoapEnvelope<BodyCancelamento>
                                                                     {
                                                                         Body = new BodyCancelamento
                                                                                    {
                                                                                        Response = confirmacaoWs
                                                                                    }
                                                                     };

            // The response is cleared first, so nothing buffered earlier precedes the envelope in
            // the output.
            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(objectWs.ToXmlString());
            // Ending the response stops further processing, so the envelope written above is the
            // whole reply body.
            HttpContext.Current.Response.End();
        }

        /// <summary>
        /// The root is named Body in the SOAP envelope namespace, so it serializes as the
        /// envelope's body element.
        /// </summary>
        [XmlRoot(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        public class BodyCancelamento
        {
            [XmlElement(ElementName = "confirmacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
            public confirmacaoWS Response { get; set; }
        }
    }
}
