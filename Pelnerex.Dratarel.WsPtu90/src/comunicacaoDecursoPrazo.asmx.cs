/*
 * Receives a comunicacaoDecursoPrazoWS, forwards it as an XML string with the code "SCS" to the
 * webServiceTissService endpoint set in urlWSProgress, and answers with a confirmacaoWS read from
 * the reply. The answer goes into the nested BodyComunicacaoDecursoPrazo. That body is wrapped in
 * a SoapEnvelope and written to the current HTTP response, which is cleared beforehand and ended
 * afterwards. The method returns void, so this manual write is the only reply the caller gets.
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
    [WebService(Namespace = "http://ptu.daldaren.coop.br/comunicacaoDecursoPrazo/webservices/V90_00")]
    [WebServiceBinding(Name = "comunicacaoDecursoPrazoBinding", Namespace = "http://ptu.daldaren.coop.br/comunicacaoDecursoPrazo/webservices/V90_00")]
   
    public class comunicacaoDecursoPrazo : System.Web.Services.WebService
    {               

        /// <summary>
        /// Literal, bare document style takes the comunicacaoDecursoPrazoWS element directly from
        /// the SOAP Body. The empty first argument gives the operation an empty SOAP action.
        /// </summary>
        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: XmlElement(ElementName = "confirmacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
        public void comunicacaoDecursoPrazoOperation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")] comunicacaoDecursoPrazoWS comunicacaoDecursoPrazoWS)
        {

			var urlWSProgress = ConfigurationManager.AppSettings["urlWSProgress"];
			var webServiceTissService = new webServiceTissService{ Url = urlWSProgress };
			// The serialized request and the code "SCS" go out. The remote reply arrives as a
			// string in the out parameter.
			webServiceTissService.webServiceTiss(comunicacaoDecursoPrazoWS.ToXmlString(),"SCS", out var respostaProgess);
			var respostaWS = respostaProgess.XmlToObject<confirmacaoWS>();

            var soapEnvelope = new SoapEnvelope<BodyComunicacaoDecursoPrazo>
            {
                Body = new BodyComunicacaoDecursoPrazo()
                {
					Response = respostaWS
                }
            };

            // Everything written to this response comes from these lines, since the framework
            // writes no return value for a void method.
            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            // ISO-8859-1 is used both as the charset label and as the encoding of the written
            // bytes, so the two agree.
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(soapEnvelope.ToXmlString());
            HttpContext.Current.Response.End();
        }

        [XmlRoot(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        public class BodyComunicacaoDecursoPrazo
        {
            /// <summary>
            /// The name and namespace repeat the return attribute, so clients see the declared
            /// element.
            /// </summary>
            [XmlElement(ElementName = "confirmacaoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
            public confirmacaoWS Response { get; set; }
        }
    }
}
