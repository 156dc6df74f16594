/*
 * Posts PTU SOAP requests to two web apps, WsPtu90 and WsPtu91, through the Host class fixture and
 * checks the replies that come back from the back office. The Operacoes table drives one theory
 * across both apps. Pedido wraps a body in the versioned namespace with a transaction header,
 * while Asmx and Versao map an app to its page-name casing and schema version. Further tests cover
 * the daily A1100 query after an authorisation, a SOAP fault for a request without a header, and
 * accented text and a date arriving unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Xml.Linq;
using Xunit;

namespace Pelnerex.Dratarel.WsPtu.Tests
{
    public class WsPtuTests : IClassFixture<Host>
    {
        /// <summary>
        /// Header placed before the body of every request except consultaA1100WS.
        /// </summary>
        private const string Cabecalho = "<cabecalhoTransacao><codigoTransacao>00600</codigoTransacao><codigoDaldarenPrestadora>51</codigoDaldarenPrestadora><codigoDaldarenOrigemBeneficiario>32</codigoDaldarenOrigemBeneficiario></cabecalhoTransacao>";
        private const string Beneficiario = "<identificacaoBeneficiario><codigoDaldaren>32</codigoDaldaren><codigoIdentificacao>0032000012345</codigoIdentificacao></identificacaoBeneficiario>";
        private const string Servico = "<servico><sqitem>1</sqitem><tipoTabela>22</tipoTabela><codigoServico>10101012</codigoServico></servico><quantidadeServico>2</quantidadeServico>";
        private const string Transacao = "<numeroTransacaoPrestadora>4711</numeroTransacaoPrestadora>";
        /// <summary>
        /// Transacao and Confirmacao carry the numbers 4711 and 815 that the table expects echoed
        /// in the replies.
        /// </summary>
        private const string Confirmacao = "<numeroTransacaoPrestadora>4711</numeroTransacaoPrestadora><numeroTransacaoOrigemBeneficiario>815</numeroTransacaoOrigemBeneficiario>";

        // operation (004's .asmx name), request root, request body, reply root, an element of the reply and the value it carries
        private static readonly string[][] Operacoes =
        {
            new[] { "PedidoAutorizacao", "pedidoAutorizacaoWS", Transacao + Beneficiario + "<blocoServicoPedido><pedidoServico>" + Servico + "</pedidoServico></blocoServicoPedido>", "respostaPedidoAutorizacaoWS", "quantidadeAutorizada", "2" },
            new[] { "PedidoComplementoAutorizacao", "pedidoComplementoAutorizacaoWS", Transacao + Beneficiario, "respostaPedidoAutorizacaoWS", "codigoIdentificacao", "0032000012345" },
            new[] { "ConsultaDadosBeneficiario", "consultaDadosBeneficiarioWS", Transacao + "<codigoIdentificacao>0032000012345</codigoIdentificacao>", "respostaConsultaDadosBeneficiarioWS", "numeroTransacaoPrestadora", "4711" },
            new[] { "ConsultaDadosPrestador", "consultaDadosPrestadorWS", Transacao + "<nomePrestador>Clinica Central</nomePrestador>", "respostaConsultaDadosPrestadorWS", "nomePrestador", "Clinica Central" },
            new[] { "RequisicaoContagemBeneficiarios", "requisicaoContagemBeneficiariosWS", "<dataReferencia><anoReferencia>2024</anoReferencia><mesReferencia>5</mesReferencia></dataReferencia>", "respostaRequisicaoContagemBeneficiariosWS", "naoRepassado", "2" },
            new[] { "StatusTransacao", "statusTransacaoWS", Transacao, "respostaStatusTransacaoWS", "numeroTransacaoPrestadora", "4711" },
            new[] { "OrdemServico", "ordemServicoWS", Beneficiario + "<numeroTransacaoDaldarenSolicitante>4711</numeroTransacaoDaldarenSolicitante><blocoServicoAutorizado><servicoAutorizado>" + Servico + "</servicoAutorizado></blocoServicoAutorizado>", "respostaOrdemServicoWS", "numeroTransacaoDaldarenSolicitante", "4711" },
            new[] { "PedidoInsistencia", "pedidoInsistenciaWS", Confirmacao, "confirmacaoWS", "numeroTransacaoOrigemBeneficiario", "815" },
            new[] { "Cancelamento", "cancelamentoWS", Confirmacao, "confirmacaoWS", "numeroTransacaoOrigemBeneficiario", "815" },
            new[] { "comunicacaoDecursoPrazo", "comunicacaoDecursoPrazoWS", Transacao, "confirmacaoWS", "numeroTransacaoPrestadora", "4711" },
            new[] { "comunicacaoInternacaoAlta", "comunicacaoInternacaoAltaWS", Transacao + Beneficiario, "confirmacaoWS", "numeroTransacaoPrestadora", "4711" },
            new[] { "RespostaAuditoria", "respostaAuditoriaWS", Confirmacao, "confirmacaoWS", "numeroTransacaoOrigemBeneficiario", "815" },
            new[] { "autorizacaoOrdemServico", "autorizacaoOrdemServicoWS", Confirmacao, "confirmacaoWS", "numeroTransacaoOrigemBeneficiario", "815" },
        };

        /// <summary>
        /// Crosses both apps with all 13 rows of Operacoes, giving 26 cases of app and operation
        /// name.
        /// </summary>
        public static IEnumerable<object[]> AppsOperacoes =>
            from app in new[] { "WsPtu90", "WsPtu91" } from operacao in Operacoes select new object[] { app, operacao[0] };

        private static string Pedido(string versao, string raiz, string corpo)
        {
            // consultaA1100WS takes a shorter cabecalho with only a transaction code and the
            // requester's code; every other root takes Cabecalho.
            var cabecalho = raiz == "consultaA1100WS" ? "<cabecalho><codigoTransacao>01100</codigoTransacao><codigoDaldarenSolicitante>51</codigoDaldarenSolicitante></cabecalho>" : Cabecalho;
            // The inner element is the root without its last two characters; for example,
            // pedidoAutorizacaoWS wraps pedidoAutorizacao.
            return $"<{raiz} xmlns=\"http://ptu.daldaren.coop.br/schemas/{versao}\">{cabecalho}<{raiz.Substring(0, raiz.Length - 2)}>{corpo}</{raiz.Substring(0, raiz.Length - 2)}></{raiz}>";
        }

        /// <summary>
        /// For WsPtu91 the page name starts with a capital, so comunicacaoDecursoPrazo becomes
        /// ComunicacaoDecursoPrazo; WsPtu90 keeps the table's name.
        /// </summary>
        private static string Asmx(string app, string operacao) => app == "WsPtu91" ? char.ToUpper(operacao[0]) + operacao.Substring(1) : operacao;

        /// <summary>
        /// Any app other than WsPtu90 maps to V91_00.
        /// </summary>
        private static string Versao(string app) => app == "WsPtu90" ? "V90_00" : "V91_00";

        [Theory]
        [MemberData(nameof(AppsOperacoes))]
        public async Task Operacao_DevolveNoEnvelopeARespostaDoBackOffice(string app, string operacao)
        {
            // MemberData passes only the operation name, so the row is looked up again; each name
            // appears once in the table.
            var o = Operacoes.Single(p => p[0] == operacao);
            XNamespace ns = "http://ptu.daldaren.coop.br/schemas/" + Versao(app);

            var (resposta, texto) = await Host.Post(app, Asmx(app, operacao), Pedido(Versao(app), o[1], o[2]));

            Assert.True(resposta.StatusCode == HttpStatusCode.OK, texto);
            var corpo = XElement.Parse(texto).Element(XName.Get("Body", "http://schemas.xmlsoap.org/soap/envelope/"));
            // The Body must hold exactly one element, named by the row's reply root in the app's
            // versioned namespace. The first matching descendant must carry the row's value.
            var raiz = Assert.Single(corpo.Elements());
            Assert.Equal(ns + o[3], raiz.Name);
            Assert.Equal(o[5], raiz.Descendants(ns + o[4]).First().Value);
        }

        [Theory]
        [InlineData("WsPtu90", "9004")]
        [InlineData("WsPtu91", "9104")]
        public async Task ConsultaA1100_DevolveARespostaA1100ComAsAutorizacoesDoDia(string app, string transacao)
        {
            XNamespace ns = "http://ptu.daldaren.coop.br/schemas/" + Versao(app);
            // An authorisation is sent first with its transaction number replaced, for example
            // 4711 by 9004 for WsPtu90, so the day's A1100 reply can be searched for that number.
            // Its own reply is not checked.
            await Host.Post(app, "PedidoAutorizacao", Pedido(Versao(app), "pedidoAutorizacaoWS", Operacoes[0][2].Replace("4711", transacao)));

            // Asks for today in yyyy-MM-dd, the day the authorisation above was sent.
            var (resposta, texto) = await Host.Post(app, "ConsultaA1100", Pedido(Versao(app), "consultaA1100WS", $"<dataDiaSolicitado>{System.DateTime.Today:yyyy-MM-dd}</dataDiaSolicitado>"));

            Assert.True(resposta.StatusCode == HttpStatusCode.OK, texto);
            var raiz = Assert.Single(XElement.Parse(texto).Element(XName.Get("Body", "http://schemas.xmlsoap.org/soap/envelope/")).Elements());
            Assert.Equal(ns + "respostaA1100WS", raiz.Name);
            // Exactly one respostaA1100 entry must carry the number, and its quantity must be the
            // 2 from Servico.
            var autorizacao = raiz.Elements(ns + "respostaA1100").Single(e => e.Element(ns + "numeroTransacaoPrestadora").Value == transacao);
            Assert.Equal("2", autorizacao.Element(ns + "blocoServicos").Element(ns + "quantidadeServico").Value);
        }

        [Fact]
        public async Task PedidoQueOBackOfficeRecusa_VoltaComoSoapFault()
        {
            // Without the cabecalho the back office refuses the request, and the page must answer
            // HTTP 500 with a SOAP Fault as the only Body element.
            var semCabecalho = "<pedidoAutorizacaoWS xmlns=\"http://ptu.daldaren.coop.br/schemas/V90_00\"><pedidoAutorizacao>" + Transacao + "</pedidoAutorizacao></pedidoAutorizacaoWS>";

            var (resposta, texto) = await Host.Post("WsPtu90", "PedidoAutorizacao", semCabecalho);

            Assert.Equal(HttpStatusCode.InternalServerError, resposta.StatusCode);
            var corpo = XElement.Parse(texto).Element(XName.Get("Body", "http://schemas.xmlsoap.org/soap/envelope/"));
            Assert.Equal("Fault", Assert.Single(corpo.Elements()).Name.LocalName);
        }

        [Theory]
        [InlineData("WsPtu90")]
        [InlineData("WsPtu91")]
        public async Task NomeAcentuadoEValidadeDaCarteira_ChegamIntactosAoCliente(string app)
        {
            // Sends the beneficiary query row unchanged; the name and card validity are then
            // matched by local name, whatever their namespace.
            var o = Operacoes.Single(p => p[0] == "ConsultaDadosBeneficiario");

            var (_, texto) = await Host.Post(app, o[0], Pedido(Versao(app), o[1], o[2]));

            // The expected name holds accented characters, so this fails if the reply's encoding
            // is lost on the way.
            Assert.Equal("João Conceição Araújo", XElement.Parse(texto).Descendants().Single(e => e.Name.LocalName == "nomeCompleto").Value);
            Assert.Equal("2027-06-30", XElement.Parse(texto).Descendants().Single(e => e.Name.LocalName == "dataValidadeCarteira").Value);
        }
    }
}
