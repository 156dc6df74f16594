/*
 * Exposes SOAP operations for individual beneficiaries, each of which forwards a typed request to
 * a remote service and returns the answer as a typed object. Every method follows the same path.
 * It serializes the incoming object to an XML string and builds a new webServiceTissService proxy
 * pointed at the URL in the urlWSProgress app setting. It then calls webServiceTiss with that XML
 * and an operation name, moves the returned XML into the schema namespace, and deserializes it
 * into the response type. Calls share no state beyond the configuration they read, and no step
 * catches exceptions, so a failing remote call or an unreadable reply reaches the client as a SOAP
 * fault.
 */
using System.ComponentModel;
using System.Web.Services;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Boleto;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.CancelamentoPlano;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.ProcedimentoSemExecucao;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.QuitacaoDebito;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.Utilizacao;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Financeiro;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Ir;
using Pelnerex.WebService.Dominio;
using Pelnerex.Dratarel.Integracao.WebRef.Progress;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.Pesquisa;
using System.Configuration;
using Fenbetec.Dominio.Extensoes;

namespace Pelnerex.Dratarel.WebService
{
    /// <summary>
    /// Web Service responsável pelas informações a serem exibidas ao contratante pessoa física, ou seja, o beneficiário.
    /// </summary>
    [WebService(Namespace = "http://operadora.example/integracao/schemas")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    public class WebServiceBeneficiario : AnWebService
    {
        /// <summary>
        /// Bare parameter style makes the SolicitacaoIR object itself the SOAP body element instead
        /// of wrapping it in an element named after the method, and the return attribute names the
        /// reply element RespostaIR in the schema namespace.
        /// </summary>
        [WebMethod]
        [System.Web.Services.Protocols.SoapDocumentMethod("SolicitacaoIR", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElement("RespostaIR", Namespace = "http://operadora.example/integracao/schemas")]
        public RespostaIR SolicitacaoIr(SolicitacaoIR solicitacaoIr)
        {
            // The request is turned into XML text because the remote operation takes a string, not
            // the typed object.
            var xmlSolicitacaoIr = solicitacaoIr.ToXmlString();
            // The endpoint is read from configuration on every call rather than cached in a field.
            var url = ConfigurationManager.AppSettings["urlWSProgress"];
            // A fresh proxy is built for each request, so concurrent calls never share a proxy
            // instance.
            var progress = new webServiceTissService { Url = url };
            // The second argument selects the remote operation, and the reply XML comes back
            // through the out parameter dados, not through a return value.
            progress.webServiceTiss(xmlSolicitacaoIr, "DemonstrativoIR", out var dados);
            // The reply is moved into the service's schema namespace before deserialization,
            // matching the namespace declared for the returned element.
            dados = dados.SetNamespaces("http://operadora.example/integracao/schemas", true);
            // Deserialization is the last step, and its result is returned without further checks.
            return dados.XmlToObject<RespostaIR>();
        }

        /// <summary>
        /// Same pipeline as SolicitacaoIr, exposed under the SolicitacaoFinanceiro action with a
        /// RespostaFinanceiro reply element.
        /// </summary>
        [WebMethod]
        [System.Web.Services.Protocols.SoapDocumentMethod("SolicitacaoFinanceiro", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElement("RespostaFinanceiro", Namespace = "http://operadora.example/integracao/schemas")]
        public RespostaFinanceiro SolicitacaoFinanceiro(SolicitacaoFinanceiro solicitacaoFinanceiro)
        {
            var xmlSolicitacaoFinanceiro = solicitacaoFinanceiro.ToXmlString();
            var url = ConfigurationManager.AppSettings["urlWSProgress"];
            var progress = new webServiceTissService { Url = url };
            // FinanceiroTitulo is the remote operation name, so this method name and the operation
            // it calls differ.
            progress.webServiceTiss(xmlSolicitacaoFinanceiro, "FinanceiroTitulo", out var dados);
            dados = dados.SetNamespaces("http://operadora.example/integracao/schemas", true);
            return dados.XmlToObject<RespostaFinanceiro>();
        }

        /// <summary>
        /// Same pipeline, exposed under the SolicitacaoBoleto action with a RespostaBoleto reply
        /// element.
        /// </summary>
        [WebMethod]
        [System.Web.Services.Protocols.SoapDocumentMethod("SolicitacaoBoleto", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElement("RespostaBoleto", Namespace = "http://operadora.example/integracao/schemas")]
        public RespostaBoleto SolicitacaoBoleto(SolicitacaoBoleto solicitacaoBoletoBeneficiario)
        {
            var xmlSolicitacaoBoleto = solicitacaoBoletoBeneficiario.ToXmlString();
            var url = ConfigurationManager.AppSettings["urlWSProgress"];
            var progress = new webServiceTissService { Url = url };
            // Boleto is the remote operation name, and the reply XML arrives in dados.
            progress.webServiceTiss(xmlSolicitacaoBoleto, "Boleto", out var dados);
            dados = dados.SetNamespaces("http://operadora.example/integracao/schemas", true);
            return dados.XmlToObject<RespostaBoleto>();
        }

        /// <summary>
        /// The reply element is named RespostaUtilizacao even though the C# type is
        /// RespostaUtilizacaoBeneficiario, so clients see the shorter name.
        /// </summary>
        [WebMethod]
        [System.Web.Services.Protocols.SoapDocumentMethod("SolicitacaoUtilizacao", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElement("RespostaUtilizacao", Namespace = "http://operadora.example/integracao/schemas")]
        public RespostaUtilizacaoBeneficiario SolicitacaoUtilizacao(SolicitacaoUtilizacaoBeneficiario solicitacao)
        {
            var xmlSolicitacaoUtilizacao = solicitacao.ToXmlString();
            var url = ConfigurationManager.AppSettings["urlWSProgress"];
            var progress = new webServiceTissService { Url = url };
            // The remote operation here is DadoBeneficiario, not a name built from Utilizacao, and
            // this string is the only place where that mapping is made.
            progress.webServiceTiss(xmlSolicitacaoUtilizacao, "DadoBeneficiario", out var dados);
            dados = dados.SetNamespaces("http://operadora.example/integracao/schemas", true);
            return dados.XmlToObject<RespostaUtilizacaoBeneficiario>();
        }

        /// <summary>
        /// Same pipeline, with the reply element named RespostaPesquisaBeneficiario to match the
        /// response type.
        /// </summary>
        [WebMethod]
        [System.Web.Services.Protocols.SoapDocumentMethod("SolicitacaoPesquisa", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElement("RespostaPesquisaBeneficiario", Namespace = "http://operadora.example/integracao/schemas")]
        public RespostaPesquisaBeneficiario SolicitacaoPesquisa(SolicitacaoPesquisaBeneficiario solicitacao)
        {
            var xmlSolicitacaoPesquisa = solicitacao.ToXmlString();
            var url = ConfigurationManager.AppSettings["urlWSProgress"];
            var progress = new webServiceTissService { Url = url };
            // PesquisaBeneficiario selects the remote search operation.
            progress.webServiceTiss(xmlSolicitacaoPesquisa, "PesquisaBeneficiario", out var dados);
            dados = dados.SetNamespaces("http://operadora.example/integracao/schemas", true);
            return dados.XmlToObject<RespostaPesquisaBeneficiario>();
        }

        /// <summary>
        /// Same pipeline, exposed under the SolicitacaoCancelamentoPlano action.
        /// </summary>
        [WebMethod]
        [System.Web.Services.Protocols.SoapDocumentMethod("SolicitacaoCancelamentoPlano", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElement("RespostaCancelamentoPlano", Namespace = "http://operadora.example/integracao/schemas")]
        public RespostaCancelamentoPlano SolicitacaoCancelamentoPlano(SolicitacaoCancelamentoPlano solicitacaoCancelamentoPlano)
        {
            var xmlSolicitacaoCancelamentoPlano = solicitacaoCancelamentoPlano.ToXmlString();
            var url = ConfigurationManager.AppSettings["urlWSProgress"];
            var progress = new webServiceTissService { Url = url };
            // CancelamentoPlano is passed as the remote operation name exactly as written.
            progress.webServiceTiss(xmlSolicitacaoCancelamentoPlano, "CancelamentoPlano", out var dados);
            dados = dados.SetNamespaces("http://operadora.example/integracao/schemas", true);
            return dados.XmlToObject<RespostaCancelamentoPlano>();
        }

        /// <summary>
        /// Clients receive the reply as RespostaGuias and the remote operation is ListarGuia, so
        /// neither name matches the method or its response type.
        /// </summary>
        [WebMethod]
        [System.Web.Services.Protocols.SoapDocumentMethod("SolicitacaoProcedimentoSemExecucao", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElement("RespostaGuias", Namespace = "http://operadora.example/integracao/schemas")]
        public RespostaProcedimentoSemExecucao SolicitacaoProcedimentoSemExecucao(SolicitacaoProcedimentoSemExecucao solicitacaoProcedimentoSemExecucao)
        {
            var xmlSolicitacaoProcedimentoSemExecucao = solicitacaoProcedimentoSemExecucao.ToXmlString();
            var url = ConfigurationManager.AppSettings["urlWSProgress"];
            var progress = new webServiceTissService { Url = url };
            progress.webServiceTiss(xmlSolicitacaoProcedimentoSemExecucao, "ListarGuia", out var dados);
            dados = dados.SetNamespaces("http://operadora.example/integracao/schemas", true);
            return dados.XmlToObject<RespostaProcedimentoSemExecucao>();
        }

        /// <summary>
        /// Same pipeline, with the reply element named RespostaQuitacao rather than after the
        /// RespostaQuitacaoDebito type.
        /// </summary>
        [WebMethod]
        [System.Web.Services.Protocols.SoapDocumentMethod("SolicitacaoQuitacaoDebito", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElement("RespostaQuitacao", Namespace = "http://operadora.example/integracao/schemas")]
        public RespostaQuitacaoDebito SolicitacaoQuitacaoDebito(SolicitacaoQuitacaoDebito solicitacaoQuitacaoDebito)
        {
            var xmlSolicitacaoQuitacaoDebito = solicitacaoQuitacaoDebito.ToXmlString();
            var url = ConfigurationManager.AppSettings["urlWSProgress"];
            var progress = new webServiceTissService { Url = url };
            // The operation name QUITACAO is upper case, unlike the other operation names in this
            // class, and it is sent to the remote service exactly as written.
            progress.webServiceTiss(xmlSolicitacaoQuitacaoDebito, "QUITACAO", out var dados);
            dados = dados.SetNamespaces("http://operadora.example/integracao/schemas", true);
            return dados.XmlToObject<RespostaQuitacaoDebito>();
        }
    }
}
