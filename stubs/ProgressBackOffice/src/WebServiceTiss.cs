// Stand-in for the back office ("Progress"): the SOAP operation webServiceTiss(pXmlEntrada, pTipoXmlEntrada)
// -> result, pXmlSaida, with the names, namespace and SOAPAction of 002's proxy (WebRef/Progress). The reply
// travels as text in pXmlSaida; a request it cannot read comes back as a SOAP fault.
using System;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace ProgressBackOffice
{
    [WebService(Namespace = "urn:webServiceTiss")]
    [WebServiceBinding(Name = "webServiceTissObj", Namespace = "urn:webServiceTiss")]
    public class WebServiceTiss : WebService
    {
        [WebMethod]
        [SoapDocumentMethod("urn:webServiceTiss/webServiceTissObj/webServiceTissRequest", RequestElementName = "webServiceTiss", RequestNamespace = "urn:webServiceTiss:webServiceTiss", ResponseElementName = "webServiceTissResponse", ResponseNamespace = "urn:webServiceTiss:webServiceTiss", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("result", IsNullable = true)]
        public string webServiceTiss([XmlElement(IsNullable = true)] string pXmlEntrada, [XmlElement(IsNullable = true)] string pTipoXmlEntrada, [XmlElement(IsNullable = true)] out string pXmlSaida)
        {
            try
            {
                pXmlSaida = Resposta.Montar(pXmlEntrada, pTipoXmlEntrada);
            }
            catch (Exception ex)
            {
                throw new SoapException(ex.Message, SoapException.ClientFaultCode);
            }
            return "OK";
        }
    }
}
