/*
 * Exposes one SOAP operation that takes a cancelamentoWS and passes it on as an XML string through
 * a webServiceTissService proxy. The proxy points at the address in the urlWSProgress app setting
 * and is built on every call, so a changed setting applies to the next request. The text reply is
 * parsed into a confirmacaoWS and placed in the nested BodyCancelamento. That body sits inside a
 * SoapEnvelope, which the method writes straight to the HTTP response instead of returning a
 * value.
 */
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Pelnerex.Dratarel.Integracao.WebRef.Progress;
using Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000;
using static Pelnerex.WebService.Dominio.Servicos.ServicoSoap;
using Fenbetec.Dominio.Extensoes;
using System.Configuration;

namespace Pelnerex.Dratarel.WsPtu90
{
    [WebService(Namespace = "http://ptu.daldaren.coop.br/cancelamento/webservices/V90_00")]
    [WebServiceBinding(Name = "CancelamentoBinding", Namespace = "http://ptu.daldaren.coop.br/cancelamento/webservices/V90_00")]

    public class Cancelamento : System.Web.Services.WebService
    {        

        /// <summary>
        /// Bare literal style makes the cancelamentoWS element the direct child of the SOAP Body.
        /// The return attribute only describes the reply for the service description, because this
        /// void method builds that reply itself.
        /// </summary>
        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: XmlElement(ElementName = "confirmacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
        public void CancelamentoOperation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")] cancelamentoWS cancelamentoWS)
        {
			var urlWSProgress = ConfigurationManager.AppSettings["urlWSProgress"];
			var webServiceTissService = new webServiceTissService{ Url = urlWSProgress };
			// The reply comes back through the out parameter as a string. The next line turns it
			// into the typed object.
			webServiceTissService.webServiceTiss(cancelamentoWS.ToXmlString(),"SCS", out var respostaProgess);
			var respostaWS = respostaProgess.XmlToObject<confirmacaoWS>();

            var soapEnvelope = new SoapEnvelope<BodyCancelamento>
            {
                Body = new BodyCancelamento()
                {
					Response = respostaWS
                }
            };

            // Clear drops anything already buffered, so the envelope is the whole body. End then
            // stops the request, so the framework appends no response of its own.
            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(soapEnvelope.ToXmlString());
            HttpContext.Current.Response.End();
        }

		/// <summary>
		/// This type is named Body in the SOAP envelope namespace, so it serializes as the
		/// envelope's Body element.
		/// </summary>
		[XmlRoot(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        public class BodyCancelamento
        {
            [XmlElement(ElementName = "confirmacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
            public confirmacaoWS Response { get; set; }
        }
    }
}
