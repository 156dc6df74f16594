/*
 * Handles autorizacaoOrdemServico messages. The incoming autorizacaoOrdemServicoWS is serialized
 * and passed with the code "SCS" to the webServiceTissService endpoint from the urlWSProgress
 * setting. The reply string is read as a confirmacaoWS, an acknowledgement, rather than an
 * operation-specific response type. That object goes into the nested BodyAutorizacaoOrdemServico,
 * is wrapped in a SoapEnvelope, and is written straight to the HTTP response, which is then ended.
 * Each request builds its own proxy, and no state is shared between calls.
 */
using System.Configuration;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Pelnerex.Dratarel.Integracao.WebRef.Progress;
using Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000;
using static Pelnerex.WebService.Dominio.Servicos.ServicoSoap;
using Fenbetec.Dominio.Extensoes;

namespace Pelnerex.Dratarel.WsPtu90
{
    [WebService(Namespace = "http://ptu.daldaren.coop.br/autorizacaoordemservico/webservices/V90_00")]
    [WebServiceBinding(Name = "autorizacaoOrdemServicoBinding", Namespace = "http://ptu.daldaren.coop.br/autorizacaoordemservico/webservices/V90_00")]
    [XmlInclude(typeof(ct_servico))]   
    [XmlInclude(typeof(ct_respostaPedidoServico))]
    public class autorizacaoOrdemServico : System.Web.Services.WebService
    {        
        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: XmlElement(ElementName = "confirmacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
        public void autorizacaoOrdemServicoOperation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")] autorizacaoOrdemServicoWS autorizacaoOrdemServicoWS)
        {
			var urlWSProgress = ConfigurationManager.AppSettings["urlWSProgress"];
			var webServiceTissService = new webServiceTissService{ Url = urlWSProgress };
			
			webServiceTissService.webServiceTiss(autorizacaoOrdemServicoWS.ToXmlString(),"SCS", out var respostaProgess);
			
			// The remote answer must deserialize as a confirmacaoWS for the envelope to carry a
			// reply.
			var respostaWS = respostaProgess.XmlToObject<confirmacaoWS>();

            var soapEnvelope = new SoapEnvelope<BodyAutorizacaoOrdemServico>
            {
				Body = new BodyAutorizacaoOrdemServico
                {
					Response = respostaWS
                }
            };

            // Clear runs before the headers and the write so the body holds only this envelope.
            // End runs after the write so processing stops there.
            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(soapEnvelope.ToXmlString());
            HttpContext.Current.Response.End();
        }

		[XmlRoot(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        public class BodyAutorizacaoOrdemServico
        {
            /// <summary>
            /// The name and namespace repeat the return attribute, so the written element matches
            /// the contract.
            /// </summary>
            [XmlElement(ElementName = "confirmacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
            public confirmacaoWS Response { get; set; }
        }
    }
}
