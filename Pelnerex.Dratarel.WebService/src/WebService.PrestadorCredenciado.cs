/*
 * Exposes provider operations as SOAP web methods that forward each request to a backend SOAP
 * service and return its typed reply. Every method follows the same path: serialize the incoming
 * request object to an XML string, read the backend URL from the urlWSProgress app setting, call
 * webServiceTiss with that XML and an operation code, rewrite the namespaces of the returned XML
 * to the schema namespace, then deserialize it into the response type. The methods share no state
 * and can be called in any order, because each call builds its own proxy.
 */
namespace Pelnerex.Dratarel.WebService
{
    using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite;
    using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.RemoveLote;
    using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.StatusLote;
    using Pelnerex.WebService.Dominio;
    using Fenbetec.Dominio.Extensoes;
    using Pelnerex.Dratarel.Integracao.WebRef.Progress;
    using System.ComponentModel;
    using System.Configuration;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [WebService(Namespace = "http://sistemas.example/integracao/schemas")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    public class WebServicePrestador : AnWebService
    {
        /// <summary>
        /// Bare parameter style makes the request object itself the SOAP body element, with no
        /// wrapper named after the method, and the reply is written as a RespostaFinanceiroHolerite
        /// element in the schema namespace.
        /// </summary>
        [WebMethod]
        [SoapDocumentMethod("SolicitacaoFinanceiroHolerite", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElement(ElementName = "RespostaFinanceiroHolerite", Namespace = "http://sistemas.example/integracao/schemas")]
        public RespostaFinanceiroHolerite SolicitacaoFinanceiroHolerite(SolicitacaoFinanceiroHolerite SolicitacaoFinanceiroHolerite)
        {
            var xml = SolicitacaoFinanceiroHolerite.ToXmlString();
            // The URL is looked up on every call, and this class keeps no copy of it.
            var urlws = ConfigurationManager.AppSettings["urlWSProgress"];

            // A new proxy is created per request, so concurrent calls never share one proxy
            // instance.
            webServiceTissService webServiceTisServico = new webServiceTissService();
            webServiceTisServico.Url = urlws;
            // The operation code picks the backend operation, and the reply arrives only through
            // the out string.
            webServiceTisServico.webServiceTiss(xml, "FINANCEIROPAGAR", out string xmlretorno);

            // The returned XML is moved into the schema namespace so that its elements match the
            // namespace declared for the response type before deserialization.
            xmlretorno = xmlretorno.SetNamespaces("http://sistemas.example/integracao/schemas", true);

            return xmlretorno.XmlToObject<RespostaFinanceiroHolerite>();
        }

        /// <summary>
        /// This follows the same forwarding path as SolicitacaoFinanceiroHolerite, but the request
        /// and reply types and the element names differ.
        /// </summary>
        [WebMethod]
        [SoapDocumentMethod("SolicitacaoHoleriteDetalhe", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElement(ElementName = "holeriteRetornoDetalheWS", Namespace = "http://sistemas.example/integracao/schemas")]
        public holeriteRetornoDetalheWS SolicitacaoHoleriteDetalhe(holeriteSolicitacaoWS holeriteSolicitacaoWS)
        {
            var xml = holeriteSolicitacaoWS.ToXmlString();
            var urlws = ConfigurationManager.AppSettings["urlWSProgress"];

            webServiceTissService webServiceTisServico = new webServiceTissService();
            webServiceTisServico.Url = urlws;
            // The HOLERITEDETALHADO code selects the detailed version of the backend operation.
            webServiceTisServico.webServiceTiss(xml, "HOLERITEDETALHADO", out string xmlretorno);

            xmlretorno = xmlretorno.SetNamespaces("http://sistemas.example/integracao/schemas", true);

            return xmlretorno.XmlToObject<holeriteRetornoDetalheWS>();
        }

        /// <summary>
        /// Forwards a lot cancellation request, and the reply is returned as a
        /// RespostaCancelaLoteWS element.
        /// </summary>
        [WebMethod]
        [SoapDocumentMethod("RemoveLote", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElement(ElementName = "RespostaCancelaLoteWS", Namespace = "http://sistemas.example/integracao/schemas")]
        public RespostaCancelaLoteWS RemoveLote(SolicitarCancelaLoteWS SolicitarCancelaLoteWS)
        {
            var xml = SolicitarCancelaLoteWS.ToXmlString();
            var urlws = ConfigurationManager.AppSettings["urlWSProgress"];

            webServiceTissService webServiceTisServico = new webServiceTissService();
            webServiceTisServico.Url = urlws;
            // The CANCELA_LOTE code tells the backend to cancel the lot described in the
            // serialized request.
            webServiceTisServico.webServiceTiss(xml, "CANCELA_LOTE", out string xmlretorno);

            xmlretorno = xmlretorno.SetNamespaces("http://sistemas.example/integracao/schemas", true);

            return xmlretorno.XmlToObject<RespostaCancelaLoteWS>();
        }

        /// <summary>
        /// Forwards a lot status query, and the reply is returned as a RespostaStatusLote element.
        /// </summary>
        [WebMethod]
        [SoapDocumentMethod("StatusLote", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElement(ElementName = "RespostaStatusLote", Namespace = "http://sistemas.example/integracao/schemas")]
        public RespostaStatusLote StatusLote(SolicitarStatusLote SolicitarStatusLote)
        {
            var xml = SolicitarStatusLote.ToXmlString();
            var urlws = ConfigurationManager.AppSettings["urlWSProgress"];

            webServiceTissService webServiceTisServico = new webServiceTissService();
            webServiceTisServico.Url = urlws;
            // The STATUS_LOTE code selects the lot status query, using the same proxy call as the
            // other methods.
            webServiceTisServico.webServiceTiss(xml, "STATUS_LOTE", out string xmlretorno);

            xmlretorno = xmlretorno.SetNamespaces("http://sistemas.example/integracao/schemas", true);

            return xmlretorno.XmlToObject<RespostaStatusLote>();
        }

    }
}
