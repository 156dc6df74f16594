/*
 * Answers a transaction status query by forwarding it to the backend SOAP service and writing the
 * backend's reply as a SOAP envelope. The statusTransacaoWS request is serialized to XML and sent
 * through webServiceTissService. The returned string is deserialized into
 * respostaStatusTransacaoWS, put in BodyStatusTransacao inside a SoapEnvelope, and written
 * directly to the HTTP response as text/xml. It declares the same XmlInclude types as the audit
 * service.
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
    /// StatusTransacao
    /// </summary>
    [WebServiceBinding(Name = "StatusTransacaoBinding", Namespace = "http://ptu.daldaren.coop.br/statustransacao/webservices/V90_00")]
    [WebService(Namespace = "http://ptu.daldaren.coop.br/statustransacao/webservices/V90_00")]
    [XmlInclude(typeof(ct_servico))]
    [XmlInclude(typeof(ct_respostaPedidoServico))]
    public class StatusTransacao : System.Web.Services.WebService
    {
        /// <summary>
        /// Define the default WSDL operation to process incoming calls
        /// </summary>
        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: XmlElement("respostaStatusTransacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
        public void StatusTransacaoOperation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")] statusTransacaoWS statusTransacaoWS)
        {
            // The backend address is taken from the urlWSProgress app setting, which is read again
            // on each call.
            string endpoint = ConfigurationManager.AppSettings["urlWSProgress"];
            var client = new webServiceTissService();
            client.Url = endpoint;

            string stringFromProgress;
            // The request is sent as a single XML string along with the fixed second argument, and
            // the reply comes back only through the out parameter.
            client.webServiceTiss(statusTransacaoWS.ToXmlString(), "SCS", out stringFromProgress);
            var respostaStatusTransacaoWS = stringFromProgress.XmlToObject<respostaStatusTransacaoWS>();
            var soapEnvelope = new SoapEnvelope<BodyStatusTransacao>()
            {
                Body = new BodyStatusTransacao()
                {
                    Response = respostaStatusTransacaoWS,
                },
            };

            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            // Charset and ContentEncoding name the same encoding and are set before Write, which
            // encodes the string with the current ContentEncoding.
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(soapEnvelope.ToXmlString());
            // End ends the request at this point, so the framework writes nothing after the manual
            // envelope.
            HttpContext.Current.Response.End();
        }
    }

    [XmlRoot("Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class BodyStatusTransacao
    {
        /// <summary>
        /// Emits the reply as respostaStatusTransacaoWS in the schemas namespace, the name declared
        /// on the operation's return.
        /// </summary>
        [XmlElement("respostaStatusTransacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
        public respostaStatusTransacaoWS Response { get; set; }
    }
}
