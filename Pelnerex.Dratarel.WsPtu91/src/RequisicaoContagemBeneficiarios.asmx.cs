/*
 * Forwards a requisicaoContagemBeneficiariosWS request to the backend service named by the
 * urlWSProgress setting and returns its respostaRequisicaoContagemBeneficiariosWS answer over
 * SOAP. The data goes from object to XML string for the proxy, then from XML string back to
 * object. It is then placed into BodyRequisicaoContagemBeneficiarios and a SoapEnvelope, which is
 * serialized again and written to the HTTP response with ISO-8859-1 encoding.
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
    [WebService(Namespace = "http://ptu.daldaren.coop.br/requisicaocontagembeneficiarios/webservices/V91_00")]
    [WebServiceBinding(Name = "RequisicaoContagemBeneficiariosBinding", Namespace = "http://ptu.daldaren.coop.br/requisicaocontagembeneficiarios/webservices/V91_00")]
    public class RequisicaoContagemBeneficiarios : System.Web.Services.WebService
    {
        /// <summary>
        /// Literal use with bare parameters binds the requisicaoContagemBeneficiariosWS element
        /// directly under the SOAP Body to the method's parameter.
        /// </summary>
        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal,
            ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("respostaRequisicaoContagemBeneficiariosWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
        public void RequisicaoContagemBeneficiariosOperation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")] requisicaoContagemBeneficiariosWS requisicaoContagemBeneficiariosWS)
        {
            string url = ConfigurationManager.AppSettings["urlWSProgress"];
            webServiceTissService ws = new webServiceTissService() { Url = url };
            string respostaProgress;
            // The second argument is the fixed string "SCS", the same one every operation of these
            // services passes. The reply is returned only through respostaProgress.
            ws.webServiceTiss(requisicaoContagemBeneficiariosWS.ToXmlString(), "SCS", out respostaProgress);

            // XmlToObject turns the reply text back into a typed object, so it can be placed in
            // the body class and serialized again with the right element name and namespace.
            respostaRequisicaoContagemBeneficiariosWS responseMsg = respostaProgress.XmlToObject<respostaRequisicaoContagemBeneficiariosWS>();

            SoapEnvelope<BodyRequisicaoContagemBeneficiarios> soapEnvelope = new SoapEnvelope<BodyRequisicaoContagemBeneficiarios>
            {
                Body = new BodyRequisicaoContagemBeneficiarios
                {
                    Response = responseMsg
                }
            };

            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            // text/xml is the content type used by SOAP 1.1, which the envelope namespace on the
            // body class identifies.
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(soapEnvelope.ToXmlString());
            HttpContext.Current.Response.End();
        }
    }

    [XmlRoot(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class BodyRequisicaoContagemBeneficiarios
    {
        [XmlElement(ElementName = "respostaRequisicaoContagemBeneficiariosWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
        public respostaRequisicaoContagemBeneficiariosWS Response { get; set; }
    }
}
