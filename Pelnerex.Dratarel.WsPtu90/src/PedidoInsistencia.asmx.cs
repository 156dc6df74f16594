/*
 * Passes an insistence request through to the backend SOAP service and answers the caller with the
 * backend's confirmation. The request is serialized to XML and sent through webServiceTissService.
 * The returned string is deserialized into confirmacaoWS, wrapped in BodyPedidoInsistencia inside
 * a SoapEnvelope, and written straight into the HTTP response as ISO-8859-1 text/xml. Unlike the
 * authorization services, this one declares no XmlInclude types.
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
    /// PedidoInsistencia
    /// </summary>
    [WebServiceBinding(Name = "PedidoInsistenciaBinding", Namespace = "http://ptu.daldaren.coop.br/pedidoinsistencia/webservices/V90_00")]
    [WebService(Namespace = "http://ptu.daldaren.coop.br/pedidoinsistencia/webservices/V90_00")]
    public class PedidoInsistencia : System.Web.Services.WebService
    {
        /// <summary>
        /// Define the default WSDL operation to process incoming calls
        /// </summary>
        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: XmlElement("confirmacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
        public void PedidoInsistenciaOperation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")] pedidoInsistenciaWS pedidoInsistenciaWS)
        {
            string endpoint = ConfigurationManager.AppSettings["urlWSProgress"];
            var client = new webServiceTissService();
            client.Url = endpoint;

            string stringFromProgress;
            // The whole request travels as one XML string, and the backend's answer is read from
            // the out parameter once the call returns.
            client.webServiceTiss(pedidoInsistenciaWS.ToXmlString(), "SCS", out stringFromProgress);
            var confirmacaoWS = stringFromProgress.XmlToObject<confirmacaoWS>();
            var soapEnvelope = new SoapEnvelope<BodyPedidoInsistencia>()
            {
                Body = new BodyPedidoInsistencia()
                {
                    Response = confirmacaoWS,
                },
            };

            // Clearing first means that any output buffered earlier in the request does not end up
            // in front of the envelope.
            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(soapEnvelope.ToXmlString());
            // End finishes the response at once, so the void operation produces no further output
            // of its own.
            HttpContext.Current.Response.End();
        }
    }

    [XmlRoot("Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class BodyPedidoInsistencia
    {
        /// <summary>
        /// Emits the reply as confirmacaoWS in the schemas namespace, matching the element name
        /// declared on the operation's return.
        /// </summary>
        [XmlElement("confirmacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
        public confirmacaoWS Response { get; set; }
    }
}
