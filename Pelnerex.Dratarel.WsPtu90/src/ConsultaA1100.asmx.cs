/*
 * Serves the ConsultaA1100 operation by relaying the incoming consultaA1100WS to the endpoint
 * named by the urlWSProgress setting and sending back the respostaA1100WS it answers with. Control
 * runs straight through: read the setting, build the proxy, call it, parse the reply, wrap it in a
 * SoapEnvelope whose Body is the nested BodyConsultaA1100, then write and end the response. No
 * state is kept between requests, since each call creates its own proxy.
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
    [WebService(Namespace = "http://ptu.daldaren.coop.br/ConsultaA1100/webservices/V90_00")]
    [WebServiceBinding(Name = "ConsultaA1100Binding", Namespace = "http://ptu.daldaren.coop.br/ConsultaA1100/webservices/V90_00")]

    public class ConsultaA1100 : System.Web.Services.WebService
    {        

        /// <summary>
        /// The method returns nothing. Its real output is the envelope written to HttpContext
        /// below.
        /// </summary>
        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: XmlElement(ElementName = "respostaA1100WS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
        public void ConsultaA1100Operation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")] consultaA1100WS consultaA1100WS)
        {
			var urlWSProgress = ConfigurationManager.AppSettings["urlWSProgress"];
			var webServiceTissService = new webServiceTissService{ Url = urlWSProgress };
			// The query is forwarded as XML with the fixed code "SCS", and the reply is parsed as
			// a respostaA1100WS.
			webServiceTissService.webServiceTiss(consultaA1100WS.ToXmlString(),"SCS", out var respostaProgess);
			var respostaWS = respostaProgess.XmlToObject<respostaA1100WS>();

            var soapEnvelope = new SoapEnvelope<BodyConsultaA1100>
            {
                Body = new BodyConsultaA1100()
                {
					Response =respostaWS
                }
            };

            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            // The byte encoding and the Charset label are both ISO-8859-1, so the bytes sent match
            // what the Content-Type header declares.
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(soapEnvelope.ToXmlString());
            HttpContext.Current.Response.End();
        }

		[XmlRoot(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        public class BodyConsultaA1100
        {
            /// <summary>
            /// This element name and namespace equal those in the operation's return attribute.
            /// That way the hand-written reply carries the element that the service description
            /// announces.
            /// </summary>
            [XmlElement(ElementName = "respostaA1100WS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
            public respostaA1100WS Response { get; set; }
        }
    }
}
