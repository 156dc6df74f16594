/*
 * Handles a beneficiary count request by relaying it to the backend SOAP service and returning the
 * backend's reply in a SOAP envelope. The request is turned into XML and sent with
 * webServiceTissService. The string that comes back is deserialized into
 * respostaRequisicaoContagemBeneficiariosWS and set as the Response of
 * BodyRequisicaoContagemBeneficiarios, inside a SoapEnvelope. That envelope is serialized and
 * written to the HTTP response by hand, so the operation returns void.
 */
namespace Pelnerex.Dratarel.WsPtu90
{
    using System.Configuration;
    using System.Web;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using Pelnerex.Dratarel.Integracao.WebRef.Progress;
    using Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000;
    using static Pelnerex.WebService.Dominio.Servicos.ServicoSoap;
    using Fenbetec.Dominio.Extensoes;

    /// <summary>
    /// RequisicaoContagemBeneficiarios
    /// </summary>
    [WebServiceBinding(Name = "RequisicaoContagemBeneficiariosBinding", Namespace = "http://ptu.daldaren.coop.br/requisicaocontagembeneficiarios/webservices/V90_00")]
    [WebService(Namespace = "http://ptu.daldaren.coop.br/requisicaocontagembeneficiarios/webservices/V90_00")]
    public class RequisicaoContagemBeneficiarios : System.Web.Services.WebService
    {
        /// <summary>
        /// Define the default WSDL operation to process incoming calls
        /// </summary>
        [WebMethod]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: XmlElement("respostaRequisicaoContagemBeneficiariosWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
        public void RequisicaoContagemBeneficiariosOperation([XmlElement(Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")] requisicaoContagemBeneficiariosWS requisicaoContagemBeneficiariosWS)
        {
            // Each call reads the urlWSProgress app setting again and builds a new client, so no
            // client or address is shared between requests.
            string endpoint = ConfigurationManager.AppSettings["urlWSProgress"];
            var client = new webServiceTissService();
            client.Url = endpoint;

            string stringFromProgress;
            // The fixed second argument is sent with every request, and the backend's XML answer
            // is returned through stringFromProgress.
            client.webServiceTiss(requisicaoContagemBeneficiariosWS.ToXmlString(), "SCS", out stringFromProgress);
            var respostaRequisicaoContagemBeneficiariosWS = stringFromProgress.XmlToObject<respostaRequisicaoContagemBeneficiariosWS>();
            var soapEnvelope = new SoapEnvelope<BodyRequisicaoContagemBeneficiarios>()
            {
                Body = new BodyRequisicaoContagemBeneficiarios()
                {
                    Response = respostaRequisicaoContagemBeneficiariosWS,
                },
            };

            // Clear removes any buffered output, leaving the envelope as the only content of the
            // body.
            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Charset = "ISO-8859-1";
            // The encoding given to Write matches the Charset declared in the header, so the bytes
            // sent are ISO-8859-1 as declared.
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            HttpContext.Current.Response.ContentType = "text/xml";
            HttpContext.Current.Response.Write(soapEnvelope.ToXmlString());
            // End halts the request after the write, keeping the framework from adding anything
            // after the envelope.
            HttpContext.Current.Response.End();
        }
    }

    [XmlRoot("Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class BodyRequisicaoContagemBeneficiarios
    {
        /// <summary>
        /// The element name and namespace set here are the ones the reply gets inside the written
        /// Body.
        /// </summary>
        [XmlElement("respostaRequisicaoContagemBeneficiariosWS", Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
        public respostaRequisicaoContagemBeneficiariosWS Response { get; set; }
    }
}
