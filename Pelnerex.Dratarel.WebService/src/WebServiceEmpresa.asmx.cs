/*
 * Exposes SOAP operations for companies that forward typed requests to the same remote service and
 * configuration used for beneficiaries. Each method serializes its request to XML and calls
 * webServiceTiss, with an operation name, on a new proxy built from the urlWSProgress setting. It
 * then moves the returned XML into the schema namespace and deserializes it into the response
 * type. Calls share no state, and errors from the remote call or from deserialization are not
 * caught here.
 */
using System.ComponentModel;
using System.Web.Services;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Empresa;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Empresa.FinanceiroCobranca;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Ir;
using Pelnerex.WebService.Dominio;
using Pelnerex.Dratarel.Integracao.WebRef.Progress;
using System.Configuration;
using Fenbetec.Dominio.Extensoes;

namespace Pelnerex.Dratarel.WebService
{
    /// <summary>
    /// Web Service responsável pelas informações a serem exibidas ao contratante pessoa jurídica, ou seja, a empresa.
    /// </summary>
    [WebService(Namespace = "http://operadora.example/integracao/schemas")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    public class WebServiceEmpresa : AnWebService
    {
        [WebMethod]
        [System.Web.Services.Protocols.SoapDocumentMethod("SolicitacaoFinanceiroCobranca", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElement("RespostaFinanceiroCobranca", Namespace = "http://operadora.example/integracao/schemas")]
        public RespostaFinanceiroCobranca SolicitacaoFinanceiroCobranca(SolicitacaoFinanceiroCobranca SolicitacaoFinanceiroCobranca)
        {
            var xmlSolicitacaoFinanceiroCobranca = SolicitacaoFinanceiroCobranca.ToXmlString();
            var url = ConfigurationManager.AppSettings["urlWSProgress"];
            var progress = new webServiceTissService { Url = url };
            // FINANCEIRORECEBER selects the remote operation, and the reply XML arrives in dados.
            progress.webServiceTiss(xmlSolicitacaoFinanceiroCobranca, "FINANCEIRORECEBER", out var dados);
            dados = dados.SetNamespaces("http://operadora.example/integracao/schemas", true);
            return dados.XmlToObject<RespostaFinanceiroCobranca>();
        }

        [WebMethod]
        [System.Web.Services.Protocols.SoapDocumentMethod("SolicitacaoDemonstrativoCobranca", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElement("RespostaDemonstrativoCobranca", Namespace = "http://operadora.example/integracao/schemas")]
        public RespostaDemonstrativoCobranca SolicitacaoDemonstrativoCobranca(SolicitacaoDemonstrativoCobranca SolicitacaoDemonstrativoCobranca)
        {
            var xmlSolicitacaoDemonstrativoCobranca = SolicitacaoDemonstrativoCobranca.ToXmlString();
            var url = ConfigurationManager.AppSettings["urlWSProgress"];
            var progress = new webServiceTissService { Url = url };
            // DEMONSTRATIVOCOBRANCA selects the remote operation, and it is sent exactly as
            // written.
            progress.webServiceTiss(xmlSolicitacaoDemonstrativoCobranca, "DEMONSTRATIVOCOBRANCA", out var dados);
            // The namespace is rewritten before deserialization so the reply matches the
            // RespostaDemonstrativoCobranca element declared above.
            dados = dados.SetNamespaces("http://operadora.example/integracao/schemas", true);
            return dados.XmlToObject<RespostaDemonstrativoCobranca>();
        }

        /// <summary>
        /// Mirrors SolicitacaoIr in WebServiceBeneficiario, with the same action, reply element and
        /// DemonstrativoIR remote operation, so both services return the same RespostaIR shape.
        /// </summary>
        [WebMethod]
        [System.Web.Services.Protocols.SoapDocumentMethod("SolicitacaoIR", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElement("RespostaIR", Namespace = "http://operadora.example/integracao/schemas")]
        public RespostaIR SolicitacaoIr(SolicitacaoIR solicitacaoIr)
        {
            var xmlSolicitacaoIr = solicitacaoIr.ToXmlString();
            var url = ConfigurationManager.AppSettings["urlWSProgress"];
            var progress = new webServiceTissService { Url = url };
            progress.webServiceTiss(xmlSolicitacaoIr, "DemonstrativoIR", out var dados);
            dados = dados.SetNamespaces("http://operadora.example/integracao/schemas", true);
            return dados.XmlToObject<RespostaIR>();
        }
    }
}
