/*
 * Runs each SOAP operation of WebServiceBeneficiario, WebServiceEmpresa and WebServicePrestador
 * through the shared host and checks the reply. The Jobs table holds each operation's request and
 * expected value. Casos hands only page and action to xUnit, and the theory looks the full row
 * back up. Requests are written without a namespace; NoNamespace moves every element into the
 * service's namespace before Postar sends it. The second theory sends requests the back office
 * refuses and requires the refusal to arrive as an error element inside an ordinary reply, not as
 * a SOAP fault.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Xunit;
using static Pelnerex.Dratarel.WebService.Tests.Host;

namespace Pelnerex.Dratarel.WebService.Tests
{
    /// <summary>WebServiceBeneficiario, WebServiceEmpresa and WebServicePrestador through the host, answered by the back-office stand-in.</summary>
    [Collection("host")]
    public class IntegracaoTests
    {
        /// <summary>
        /// Namespace for requests and replies of every page except WebServicePrestador; both
        /// theories choose it by comparing the page name.
        /// </summary>
        const string Operadora = "http://operadora.example/integracao/schemas";
        /// <summary>
        /// Namespace used only when the page is WebServicePrestador.
        /// </summary>
        const string Sistemas = "http://sistemas.example/integracao/schemas";
        /// <summary>
        /// Spliced into the row strings before NoNamespace runs, so its elements also end up in the
        /// service namespace. The WebServicePrestador rows do not carry it.
        /// </summary>
        const string Cabecalho = "<Cabecalho><DataTransacao>2024-06-01</DataTransacao><NomeSistema>APS</NomeSistema></Cabecalho>";

        // page, SOAPAction, request (in its namespace), reply element, an element of the reply and the value built from the request
        static readonly (string Pagina, string Acao, string Pedido, string Resposta, string Campo, string Valor)[] Jobs =
        {
            ("WebServiceBeneficiario", "SolicitacaoIR", $"<SolicitacaoIR>{Cabecalho}<NumeroCartao>0032000012345</NumeroCartao><Ano>2024</Ano></SolicitacaoIR>", "RespostaIR", "CPF", "11144477735"),
            ("WebServiceBeneficiario", "SolicitacaoFinanceiro", $"<SolicitacaoFinanceiro>{Cabecalho}<NumeroCartao>0032000067890</NumeroCartao></SolicitacaoFinanceiro>", "RespostaFinanceiro", "NomePagador", "Maria das Graças Lima"),
            ("WebServiceBeneficiario", "SolicitacaoBoleto", $"<SolicitacaoBoleto>{Cabecalho}<DadosTitulo><CodigoNaOperadora>0032000012345</CodigoNaOperadora><NumeroTitulo>202405012345</NumeroTitulo><VencimentoTitulo>2024-05-20</VencimentoTitulo></DadosTitulo></SolicitacaoBoleto>", "RespostaBoleto", "DataVencimento", "2024/05/20"),
            ("WebServiceBeneficiario", "SolicitacaoUtilizacao", $"<SolicitacaoUtilizacao>{Cabecalho}<DadosBeneficiario><Ano>2024</Ano><NumeroCartao>0032000012345</NumeroCartao></DadosBeneficiario></SolicitacaoUtilizacao>", "RespostaUtilizacao", "Codigo", "10101012"),
            ("WebServiceBeneficiario", "SolicitacaoPesquisa", $"<SolicitacaoPesquisaBeneficiario>{Cabecalho}<FiltroPesquisa><Nome>graças</Nome></FiltroPesquisa></SolicitacaoPesquisaBeneficiario>", "RespostaPesquisaBeneficiario", "NumeroCartao", "0032000067890"),
            ("WebServiceBeneficiario", "SolicitacaoCancelamentoPlano", $"<SolicitacaoCancelamentoPlano>{Cabecalho}<CancelamentoPlano><NumeroCartaoBeneficiario>0051000011111</NumeroCartaoBeneficiario></CancelamentoPlano></SolicitacaoCancelamentoPlano>", "RespostaCancelamentoPlano", "Sucesso", "true"),
            ("WebServiceBeneficiario", "SolicitacaoProcedimentoSemExecucao", $"<SolicitacaoGuias>{Cabecalho}<NumeroCartao>0032000012345</NumeroCartao></SolicitacaoGuias>", "RespostaGuias", "numeroGuiaOperadora", "200002"),
            ("WebServiceBeneficiario", "SolicitacaoQuitacaoDebito", $"<SolicitacaoQuitacao>{Cabecalho}<NumeroCartao>0051000011111</NumeroCartao><Ano>2023</Ano></SolicitacaoQuitacao>", "RespostaQuitacao", "NomeBeneficiario", "Pedro Henrique Souza"),
            ("WebServiceEmpresa", "SolicitacaoFinanceiroCobranca", $"<SolicitacaoFinanceiroCobranca>{Cabecalho}<CpfCnpjContratante>11222333000181</CpfCnpjContratante><MesAnoPagamento>05/2024</MesAnoPagamento></SolicitacaoFinanceiroCobranca>", "RespostaFinanceiroCobranca", "NumeroTitulo", "2024051001"),
            ("WebServiceEmpresa", "SolicitacaoDemonstrativoCobranca", $"<SolicitacaoDemonstrativoCobranca>{Cabecalho}<CodigoContratante>1001</CodigoContratante><NumeroTitulo>2024051001</NumeroTitulo></SolicitacaoDemonstrativoCobranca>", "RespostaDemonstrativoCobranca", "NomeContratante", "Construtora Horizonte Ltda"),
            ("WebServiceEmpresa", "SolicitacaoIR", $"<SolicitacaoIR>{Cabecalho}<CnpjContratante>45723174000110</CnpjContratante><Ano>2024</Ano></SolicitacaoIR>", "RespostaIR", "CodigoContrato", "1002"),
            ("WebServicePrestador", "SolicitacaoFinanceiroHolerite", $"<SolicitacaoFinanceiroHolerite>{Cabecalho}<DadosHolerite><CodigoPrestadorNaOperadora>P2002</CodigoPrestadorNaOperadora><MesAnoPagamento>06/2024</MesAnoPagamento></DadosHolerite></SolicitacaoFinanceiroHolerite>", "RespostaFinanceiroHolerite", "NumeroTitulo", "P202406P2002"),
            ("WebServicePrestador", "SolicitacaoHoleriteDetalhe", "<holeriteSolicitacaoWS><solicitaHolerite><DataPagamento>2024-06-20</DataPagamento><NumeroTitulo>P202406P1001</NumeroTitulo><codigoPrestadorNaOperadora>P1001</codigoPrestadorNaOperadora></solicitaHolerite></holeriteSolicitacaoWS>", "holeriteRetornoDetalheWS", "valorRetencao", "15.40"),
            ("WebServicePrestador", "RemoveLote", "<SolicitarCancelaLoteWS><DadosCancelaLote><DadosPrestador><codigoPrestadorNaOperadora>P1001</codigoPrestadorNaOperadora></DadosPrestador><numeroLote>12</numeroLote></DadosCancelaLote></SolicitarCancelaLoteWS>", "RespostaCancelaLoteWS", "numeroLote", "12"),
            ("WebServicePrestador", "StatusLote", "<SolicitarStatusLote><DadosPrestador><codigoPrestadorNaOperadora>P2002</codigoPrestadorNaOperadora></DadosPrestador><numeroLote>345</numeroLote></SolicitarStatusLote>", "RespostaStatusLote", "numeroProtocolo", "900000000345"),
        };

        /// <summary>
        /// Only the page and action pair becomes theory data. Because the theory finds its row with
        /// Single, that pair must be unique across Jobs; the two SolicitacaoIR rows differ only by
        /// page.
        /// </summary>
        public static IEnumerable<object[]> Casos => Jobs.Select(j => new object[] { j.Pagina, j.Acao });

        [Theory]
        [MemberData(nameof(Casos))]
        public void Metodo_VoltaComARespostaDoBackOfficeNoNamespaceDoServico(string pagina, string acao)
        {
            // Single throws if two rows share both page and action, so a duplicated row fails
            // every case that uses it.
            var job = Jobs.Single(j => j.Pagina == pagina && j.Acao == acao);
            XNamespace ns = pagina == "WebServicePrestador" ? Sistemas : Operadora;

            var resposta = Postar(pagina, acao, NoNamespace(job.Pedido, ns));

            // Compares the full name, so a reply with the right local name in the other namespace
            // still fails.
            Assert.Equal(ns + job.Resposta, resposta.Name);
            // Takes the first match because the field may repeat in list replies. For example, the
            // SolicitacaoPesquisa row only needs the first NumeroCartao to be 0032000067890.
            Assert.Equal(job.Valor, resposta.Descendants(ns + job.Campo).First().Value);
            // Matches by local name in any namespace, so an error element anywhere in the reply
            // fails the case. Erro is the error element of the other pages' replies and erros that
            // of WebServicePrestador, as the second theory's data shows.
            Assert.DoesNotContain(resposta.Descendants(), d => d.Name.LocalName == "Erro" || d.Name.LocalName == "erros");
            // The header echo is checked only when the reply has a Cabecalho in the service
            // namespace; replies without one skip this check.
            if (resposta.Element(ns + "Cabecalho") is XElement cabecalho)
                Assert.Equal("APS", cabecalho.Element(ns + "NomeSistema").Value);
        }

        /// <summary>
        /// Each row gives the page, the action, a request without a header, the error element, a
        /// field inside it and its expected value. In the holerite row the error element is the
        /// reply root itself, and the text sits in mensagemErro.
        /// </summary>
        [Theory]
        [InlineData("WebServiceBeneficiario", "SolicitacaoFinanceiro", "<SolicitacaoFinanceiro><NumeroCartao>0099000000000</NumeroCartao></SolicitacaoFinanceiro>", "Erro", "Codigo", "1001")]
        [InlineData("WebServiceEmpresa", "SolicitacaoDemonstrativoCobranca", "<SolicitacaoDemonstrativoCobranca><CodigoContratante>1001</CodigoContratante><NumeroTitulo>2024051002</NumeroTitulo></SolicitacaoDemonstrativoCobranca>", "Erro", "Codigo", "1307")]
        [InlineData("WebServicePrestador", "SolicitacaoFinanceiroHolerite", "<SolicitacaoFinanceiroHolerite><DadosHolerite><CodigoPrestadorNaOperadora>P9</CodigoPrestadorNaOperadora><MesAnoPagamento>06/2024</MesAnoPagamento></DadosHolerite></SolicitacaoFinanceiroHolerite>", "Erro", "Codigo", "1203")]
        [InlineData("WebServicePrestador", "SolicitacaoHoleriteDetalhe", "<holeriteSolicitacaoWS><solicitaHolerite><DataPagamento>2024-06-20</DataPagamento><NumeroTitulo>P202405P1001</NumeroTitulo><codigoPrestadorNaOperadora>P1001</codigoPrestadorNaOperadora></solicitaHolerite></holeriteSolicitacaoWS>", "holeriteRetornoDetalheWS", "mensagemErro", "1307 - Título não encontrado: P202405P1001")]
        [InlineData("WebServicePrestador", "RemoveLote", "<SolicitarCancelaLoteWS><DadosCancelaLote><DadosPrestador><codigoPrestadorNaOperadora>P1001</codigoPrestadorNaOperadora></DadosPrestador></DadosCancelaLote></SolicitarCancelaLoteWS>", "erros", "codigoGlosa", "5001")]
        [InlineData("WebServicePrestador", "StatusLote", "<SolicitarStatusLote><DadosPrestador><codigoPrestadorNaOperadora>P9</codigoPrestadorNaOperadora></DadosPrestador><numeroLote>345</numeroLote></SolicitarStatusLote>", "erros", "codigoGlosa", "1203")]
        public void RecusaDoBackOffice_ChegaAoChamadorComoErroDaResposta(string pagina, string acao, string pedido, string erro, string campo, string valor)
        {
            XNamespace ns = pagina == "WebServicePrestador" ? Sistemas : Operadora;

            var resposta = Postar(pagina, acao, NoNamespace(pedido, ns));

            // A SOAP fault fails here: refusals must come back inside the reply body.
            Assert.NotEqual("Fault", resposta.Name.LocalName);
            // DescendantsAndSelf lets the error element be the reply root, as in the holerite row.
            // Single requires exactly one such element.
            var item = resposta.DescendantsAndSelf(ns + erro).Single();
            // The field is also searched with DescendantsAndSelf, so it may be the error element
            // itself or any element below it.
            Assert.Equal(valor, item.DescendantsAndSelf(ns + campo).First().Value);
        }

        /// <summary>
        /// Renames the root and every descendant to ns plus its own local name and leaves
        /// attributes untouched. For example, SolicitacaoIR and its Ano child both land in ns.
        /// </summary>
        static string NoNamespace(string pedido, XNamespace ns)
        {
            var xml = XElement.Parse(pedido);
            foreach (var e in xml.DescendantsAndSelf())
                e.Name = ns + e.Name.LocalName;
            // DisableFormatting writes the request on one line, with no indentation whitespace
            // added between elements.
            return xml.ToString(SaveOptions.DisableFormatting);
        }
    }
}
