/*
 * Relays a consultaDadosPrestadorWS request to the service addressed by the urlWSProgress app
 * setting and answers with the respostaConsultaDadosPrestadorWS parsed from its reply. The
 * operation writes its own SOAP envelope, with BodyConsultaDadosPrestador as the Body, straight
 * into the HTTP response and ends it. BodyConsultaDadosPrestador is declared at namespace level
 * rather than inside the service class, so other code in this namespace can refer to it by its
 * bare name.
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
    [WebService(Namespace = "http://ptu.daldaren.coop.br/consultadadosprestador/webservices/V90_00")]
    [WebServiceBinding(Name = "ConsultaDadosPrestadorBinding", Namespace = "http://ptu.daldaren.coop.br/consultadadosprestador/webservices/V90_00")]
    [XmlInclude(typeof(ct_identificacaoPrestador))]
    public class ConsultaDadosPrestador : System.Web.Services.WebService
    {        

        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: XmlElement(ElementName = "respostaConsultaDadosPrestadorWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
        public void ConsultaDadosPrestadorOperation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")] consultaDadosPrestadorWS consultaDadosPrestadorWS)
        {
			var urlWSProgress = ConfigurationManager.AppSettings["urlWSProgress"];
			var webServiceTissService = new webServiceTissService{ Url = urlWSProgress };
			// The request travels as an XML string with the fixed code "SCS". The reply string
			// comes back through the out parameter.
			webServiceTissService.webServiceTiss(consultaDadosPrestadorWS.ToXmlString(),"SCS", out var respostaProgess);
			var respostaWS = respostaProgess.XmlToObject<respostaConsultaDadosPrestadorWS>();

            var soapEnvelope = new SoapEnvelope<BodyConsultaDadosPrestador>
            {
                Body = new BodyConsultaDadosPrestador
                {
					Response = respostaWS
                }
            };

            // The response is cleared, labelled as ISO-8859-1 text/xml, written once and ended, in
            // that order.
            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(soapEnvelope.ToXmlString());
            HttpContext.Current.Response.End();
        }
    }

	[XmlRoot(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class BodyConsultaDadosPrestador
    {
        /// <summary>
        /// This matches the name and namespace in the return attribute above.
        /// </summary>
        [XmlElement(ElementName = "respostaConsultaDadosPrestadorWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
        public respostaConsultaDadosPrestadorWS Response { get; set; }
    }
}
