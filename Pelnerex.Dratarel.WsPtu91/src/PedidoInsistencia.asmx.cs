/*
 * Relays a pedidoInsistenciaWS request to the backend service at the configured urlWSProgress
 * address and answers with the backend's confirmation. The request is serialized to XML for the
 * proxy call, and the returned string is parsed into confirmacaoWS. That object is wrapped in
 * BodyPedidoInsistencia and a SoapEnvelope before being written as the raw HTTP response.
 */
using Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Fenbetec.Dominio.Extensoes;
using System.Configuration;
using Pelnerex.Dratarel.Integracao.WebRef.Progress;
using static Pelnerex.WebService.Dominio.Servicos.ServicoSoap;

namespace Pelnerex.Dratarel.WsPtu91
{
    /// <summary>
    /// The WebServiceBinding name and namespace define how this operation is published in the
    /// generated service description.
    /// </summary>
    [WebService(Namespace = "http://ptu.daldaren.coop.br/pedidoinsistencia/webservices/V91_00")]
    [WebServiceBinding(Name = "PedidoInsistenciaBinding", Namespace = "http://ptu.daldaren.coop.br/pedidoinsistencia/webservices/V91_00")]
    public class PedidoInsistencia : System.Web.Services.WebService
    {
        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal,
            ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("confirmacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
        public void PedidoInsistenciaOperation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")] pedidoInsistenciaWS pedidoInsistenciaWS)
        {
            string url = ConfigurationManager.AppSettings["urlWSProgress"];
            // A new proxy is built on each call and pointed at the urlWSProgress value, so no
            // proxy state is shared between requests.
            webServiceTissService ws = new webServiceTissService() { Url = url };            
            string respostaProgress;
            ws.webServiceTiss(pedidoInsistenciaWS.ToXmlString(), "SCS", out respostaProgress);
            

            confirmacaoWS responseMsg = respostaProgress.XmlToObject<confirmacaoWS>();

            SoapEnvelope<BodyPedidoInsistencia> soapEnvelope = new SoapEnvelope<BodyPedidoInsistencia>
            {
                Body = new BodyPedidoInsistencia
                {
                    Response = responseMsg
                }
            };

            // Clear discards whatever was already buffered for this request, so the written
            // envelope is the whole response body.
            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(soapEnvelope.ToXmlString());
            HttpContext.Current.Response.End();
        }
    }

    [XmlRoot(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class BodyPedidoInsistencia
    {
        /// <summary>
        /// The element name confirmacaoWS and the schemas namespace set how the response appears
        /// inside the Body element.
        /// </summary>
        [XmlElement(ElementName = "confirmacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
        public confirmacaoWS Response { get; set; }
    }
}
