/*
 * Accepts a respostaAuditoriaWS message over SOAP and relays it as XML text to the backend service
 * at the urlWSProgress address. It answers with the confirmacaoWS the backend returns. The
 * confirmation is wrapped in BodyRespostaAuditoria inside a SoapEnvelope and written directly to
 * the HTTP response, which is then ended.
 */
using Pelnerex.Dratarel.Integracao.WebRef.Progress;
using Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100;
using static Pelnerex.WebService.Dominio.Servicos.ServicoSoap;
using Fenbetec.Dominio.Extensoes;
using System.Configuration;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.WsPtu91
{

    /// <summary>
    /// The XmlInclude attributes below make ct_servico and ct_respostaPedidoServico known to the
    /// XML serializer for this service's messages.
    /// </summary>
    [WebService(Namespace = "http://ptu.daldaren.coop.br/respostaauditoria/webservices/V91_00")]
    [WebServiceBinding(Name = "RespostaAuditoriaBinding", Namespace = "http://ptu.daldaren.coop.br/respostaauditoria/webservices/V91_00")]
    [XmlInclude(typeof(ct_servico))]
    [XmlInclude(typeof(ct_respostaPedidoServico))]
    public class RespostaAuditoria : System.Web.Services.WebService
    {
        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal,
            ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("confirmacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
        public void RespostaAuditoriaOperation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")] respostaAuditoriaWS respostaAuditoriaWS)
        {
            string url = ConfigurationManager.AppSettings["urlWSProgress"];
            webServiceTissService ws = new webServiceTissService() { Url = url };
            string respostaProgress;
            // ToXmlString turns the bound request object back into XML text, the form the proxy's
            // webServiceTiss call takes.
            ws.webServiceTiss(respostaAuditoriaWS.ToXmlString(), "SCS", out respostaProgress);

            confirmacaoWS responseMsg = respostaProgress.XmlToObject<confirmacaoWS>();

            SoapEnvelope<BodyRespostaAuditoria> soapEnvelope = new SoapEnvelope<BodyRespostaAuditoria>
            {
                Body = new BodyRespostaAuditoria
                {
                    Response = responseMsg
                }
            };

            HttpContext.Current.Response.Clear();
            // Charset and ContentEncoding are set together so the declared charset and the bytes
            // actually written both use ISO-8859-1.
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(soapEnvelope.ToXmlString());
            HttpContext.Current.Response.End();
        }
    }

    /// <summary>
    /// Serialized with the Body name in the SOAP envelope namespace, this class is what
    /// SoapEnvelope places inside the envelope.
    /// </summary>
    [XmlRoot(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class BodyRespostaAuditoria
    {
        [XmlElement(ElementName = "confirmacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
        public confirmacaoWS Response { get; set; }
    }
}
