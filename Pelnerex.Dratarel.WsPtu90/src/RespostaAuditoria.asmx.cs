/*
 * Relays an audit response to the backend SOAP service and sends back the backend's confirmation
 * as a SOAP envelope. The incoming respostaAuditoriaWS is serialized to XML and sent through
 * webServiceTissService. The returned string is deserialized into confirmacaoWS, wrapped in
 * BodyRespostaAuditoria inside a SoapEnvelope, and written by hand to the HTTP response. The
 * XmlInclude attributes let the XML serializer handle the ct_servico and ct_respostaPedidoServico
 * types.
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
    /// RespostaAuditoria
    /// </summary>
    [WebServiceBinding(Name = "RespostaAuditoriaBinding", Namespace = "http://ptu.daldaren.coop.br/respostaauditoria/webservices/V90_00")]
    [WebService(Namespace = "http://ptu.daldaren.coop.br/respostaauditoria/webservices/V90_00")]
    [XmlInclude(typeof(ct_servico))]
    [XmlInclude(typeof(ct_respostaPedidoServico))]
    public class RespostaAuditoria : System.Web.Services.WebService
    {
        /// <summary>
        /// Define the default WSDL operation to process incoming calls
        /// </summary>
        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: XmlElement("confirmacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
        public void RespostaAuditoriaOperation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")] respostaAuditoriaWS respostaAuditoriaWS)
        {
            string endpoint = ConfigurationManager.AppSettings["urlWSProgress"];
            var client = new webServiceTissService();
            client.Url = endpoint;

            string stringFromProgress;
            client.webServiceTiss(respostaAuditoriaWS.ToXmlString(), "SCS", out stringFromProgress);
            // The backend reply is turned back into an object here so it can be serialized again
            // under the confirmacaoWS element set on BodyRespostaAuditoria.
            var confirmacaoWS = stringFromProgress.XmlToObject<confirmacaoWS>();
            var soapEnvelope = new SoapEnvelope<BodyRespostaAuditoria>()
            {
                Body = new BodyRespostaAuditoria()
                {
                    Response = confirmacaoWS,
                },
            };

            // Clear drops anything already buffered so that only the envelope is sent.
            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            // Write encodes with this ContentEncoding, so setting it to the same encoding as
            // Charset keeps the header and the bytes consistent.
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(soapEnvelope.ToXmlString());
            // End stops the request right after the envelope is written, so no framework output
            // follows it.
            HttpContext.Current.Response.End();
        }
    }

    /// <summary>
    /// When serialized as a root, this type becomes Body in the SOAP 1.1 envelope namespace.
    /// </summary>
    [XmlRoot("Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class BodyRespostaAuditoria
    {
        [XmlElement("confirmacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
        public confirmacaoWS Response { get; set; }
    }
}
