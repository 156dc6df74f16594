/*
 * Passes a comunicacaoInternacaoAltaWS on to a remote service and replies with the confirmacaoWS
 * it returns. The remote address comes from the urlWSProgress setting, and a new
 * webServiceTissService proxy is made on each call. The request is sent as XML with the code
 * "SCS", and the string reply is parsed into a confirmacaoWS. That value goes into the nested
 * BodyComunicacaoInternacaoAlta and is wrapped in a SoapEnvelope. The envelope is then written
 * directly to the HTTP response as ISO-8859-1 text/xml, and the response is ended.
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
    [WebService(Namespace = "http://ptu.daldaren.coop.br/comunicacaoInternacaoAlta/webservices/V90_00")]
    [WebServiceBinding(Name = "comunicacaoInternacaoAltaBinding", Namespace = "http://ptu.daldaren.coop.br/comunicacaoInternacaoAlta/webservices/V90_00")]
    [XmlInclude(typeof(ct_identificacaoBeneficiario))]
    public class comunicacaoInternacaoAlta : System.Web.Services.WebService
    {       

        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: XmlElement(ElementName = "confirmacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
        public void comunicacaoInternacaoAltaOperation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")] comunicacaoInternacaoAltaWS comunicacaoInternacaoAltaWS)
        {
			var urlWSProgress = ConfigurationManager.AppSettings["urlWSProgress"];
			var webServiceTissService = new webServiceTissService{ Url = urlWSProgress };
			webServiceTissService.webServiceTiss(comunicacaoInternacaoAltaWS.ToXmlString(),"SCS", out var respostaProgess);
			// The reply is read as the generic confirmation type, the same one the cancellation
			// and deadline services use.
			var respostaWS = respostaProgess.XmlToObject<confirmacaoWS>();

            var soapEnvelope = new SoapEnvelope<BodyComunicacaoInternacaoAlta>
            {
                Body = new BodyComunicacaoInternacaoAlta()
                {
                    Response = respostaWS
                }
            };

            // The buffer is cleared first so only the envelope is sent. End after the write stops
            // further processing of the request.
            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(soapEnvelope.ToXmlString());
            HttpContext.Current.Response.End();
        }

        /// <summary>
        /// Named Body in the SOAP envelope namespace, so the serialized envelope contains a
        /// standard Body element.
        /// </summary>
        [XmlRoot(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        public class BodyComunicacaoInternacaoAlta
        {
            /// <summary>
            /// This must keep the same name and namespace as the return attribute so the reply
            /// matches the service description.
            /// </summary>
            [XmlElement(ElementName = "confirmacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
            public confirmacaoWS Response { get; set; }
        }
    }
}
