/*
 * Answers consultaDadosBeneficiario requests by serializing the request, sending it with the code
 * "SCS" to the webServiceTissService endpoint configured under urlWSProgress, and parsing the
 * returned text as a respostaConsultaDadosBeneficiarioWS. That object becomes the Response of the
 * nested BodyConsultaDadosBeneficiario. The body is serialized inside a SoapEnvelope and written
 * to the current HTTP response as ISO-8859-1 XML. The operation is void, so the framework never
 * serializes a return value. The client sees only what this code writes.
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
    [WebService(Namespace = "http://ptu.daldaren.coop.br/consultadadosbeneficiario/webservices/V90_00")]
    [WebServiceBinding(Name = "ConsultaDadosBeneficiarioBinding", Namespace = "http://ptu.daldaren.coop.br/consultadadosbeneficiario/webservices/V90_00")]
    [XmlInclude(typeof(ct_identificacaoBeneficiario))]
    public class ConsultaDadosBeneficiario : System.Web.Services.WebService
    {        

        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: XmlElement(ElementName = "respostaConsultaDadosBeneficiarioWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
        public void ConsultaDadosBeneficiarioOperation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")] consultaDadosBeneficiarioWS consultaDadosBeneficiarioWS)
        {
			// The setting is read on every call, not cached.
			var urlWSProgress = ConfigurationManager.AppSettings["urlWSProgress"];
			var webServiceTissService = new webServiceTissService{ Url = urlWSProgress };
			webServiceTissService.webServiceTiss(consultaDadosBeneficiarioWS.ToXmlString(),"SCS",out var respostaProgress);
			var respostaWS = respostaProgress.XmlToObject<respostaConsultaDadosBeneficiarioWS>();

            var soapEnvelope = new SoapEnvelope<BodyConsultaDadosBeneficiario>
            {
                Body = new BodyConsultaDadosBeneficiario()
                {
                    Response = respostaWS
                }
            };

            // Clearing comes first, so no earlier buffered output mixes into the XML. Ending comes
            // last, so nothing after the write reaches the client.
            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(soapEnvelope.ToXmlString());
            HttpContext.Current.Response.End();
        }

        [XmlRoot(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        public class BodyConsultaDadosBeneficiario
        {
            /// <summary>
            /// The element name here must stay equal to the return attribute's name, or the reply
            /// would not match the declared contract.
            /// </summary>
            [XmlElement(ElementName = "respostaConsultaDadosBeneficiarioWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
            public respostaConsultaDadosBeneficiarioWS Response { get; set; }
        }
    }
}
