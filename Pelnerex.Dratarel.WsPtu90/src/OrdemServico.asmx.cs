/*
 * Takes an ordemServicoWS, forwards it as XML with the code "SCS" through a webServiceTissService
 * proxy, and returns the respostaOrdemServicoWS parsed from the answer. The proxy's address comes
 * from the urlWSProgress setting and is read fresh on each request. The parsed reply is wrapped in
 * BodyOrdemServico inside a SoapEnvelope, and that text is written to the HTTP response by hand.
 * The response is then ended. BodyOrdemServico lives at namespace level, next to the service
 * class.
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
    [WebService(Namespace = "http://ptu.daldaren.coop.br/ordemservico/webservices/V90_00")]
    [WebServiceBinding(Name = "OrdemServicoBinding", Namespace = "http://ptu.daldaren.coop.br/ordemservico/webservices/V90_00")]

    public class OrdemServico : System.Web.Services.WebService
    {        

        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: XmlElement(ElementName = "respostaOrdemServicoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
        public void OrdemServicoOperation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")] ordemServicoWS ordemServicoWS)
        {
			var urlWSProgress = ConfigurationManager.AppSettings["urlWSProgress"];
			var webServiceTissService = new webServiceTissService{ Url = urlWSProgress };
			// The out variable receives the remote service's raw XML answer.
			webServiceTissService.webServiceTiss(ordemServicoWS.ToXmlString(),"SCS", out var respostaProgess);
			var respostaWS = respostaProgess.XmlToObject<respostaOrdemServicoWS>();

            var soapEnvelope = new SoapEnvelope<BodyOrdemServico>
            {
                Body = new BodyOrdemServico
                {
					Response = respostaWS
                }
            };

            // Because the reply is written manually, these steps set all of the output: clearing
            // the buffer, the ISO-8859-1 charset and encoding, the text/xml type, and the single
            // write before End.
            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(soapEnvelope.ToXmlString());
            HttpContext.Current.Response.End();
        }
    }

	/// <summary>
	/// The XmlRoot puts this element in the SOAP envelope namespace with the name Body.
	/// </summary>
	[XmlRoot(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class BodyOrdemServico
    {
        [XmlElement(ElementName = "respostaOrdemServicoWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
        public respostaOrdemServicoWS Response { get; set; }
    }
}
