/*
 * Forwards a request that complements an authorization to the same backend used by the other
 * operations and writes its reply as a SOAP envelope. The request is serialized to XML and sent
 * with webServiceTissService. The reply string is deserialized into respostaPedidoAutorizacaoWS,
 * which is the same reply type as the plain authorization, and is then wrapped in
 * BodyPedidoComplementoAutorizacao inside a SoapEnvelope. The envelope is written by hand to the
 * HTTP response instead of being returned. Because the parameter style is Bare, the request
 * element itself is the body content and is not wrapped in an operation element.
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
    /// PedidoComplementoAutorizacao
    /// </summary>
    [WebServiceBinding(Name = "PedidoComplementoAutorizacaoBinding", Namespace = "http://ptu.daldaren.coop.br/pedidocomplementoautorizacao/webservices/V90_00")]
    [WebService(Namespace = "http://ptu.daldaren.coop.br/pedidocomplementoautorizacao/webservices/V90_00")]
    [XmlInclude(typeof(ct_respostaPedidoServico))]
    [XmlInclude(typeof(ct_identificacaoBeneficiario))]
    public class PedidoComplementoAutorizacao : System.Web.Services.WebService
    {
        /// <summary>
        /// Define the default WSDL operation to process incoming calls
        /// </summary>
        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: XmlElement("respostaPedidoAutorizacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
        public void PedidoComplementoAutorizacaoOperation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")] pedidoComplementoAutorizacaoWS pedidoComplementoAutorizacaoWS)
        {
            // The backend address is read from the urlWSProgress app setting on each call, not
            // cached, so a changed setting is used by the next request.
            string endpoint = ConfigurationManager.AppSettings["urlWSProgress"];
            var client = new webServiceTissService();
            client.Url = endpoint;

            string stringFromProgress;
            client.webServiceTiss(pedidoComplementoAutorizacaoWS.ToXmlString(), "SCS", out stringFromProgress);
            // The backend text is rebuilt into an object so it can be serialized again under the
            // element name and namespace set on BodyPedidoComplementoAutorizacao.Response.
            var respostaPedidoAutorizacaoWS = stringFromProgress.XmlToObject<respostaPedidoAutorizacaoWS>();
            var soapEnvelope = new SoapEnvelope<BodyPedidoComplementoAutorizacao>()
            {
                Body = new BodyPedidoComplementoAutorizacao()
                {
                    Response = respostaPedidoAutorizacaoWS,
                },
            };

            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            // Both the charset header and the encoder are set before Write, because Write encodes
            // the string with whatever ContentEncoding holds at that moment.
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(soapEnvelope.ToXmlString());
            // End ends processing of the request, which keeps the framework from writing its own
            // response after this one.
            HttpContext.Current.Response.End();
        }
    }

    /// <summary>
    /// Serializing this type as a root produces Body in the SOAP 1.1 envelope namespace.
    /// </summary>
    [XmlRoot("Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class BodyPedidoComplementoAutorizacao
    {
        [XmlElement("respostaPedidoAutorizacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
        public respostaPedidoAutorizacaoWS Response { get; set; }
    }
}
