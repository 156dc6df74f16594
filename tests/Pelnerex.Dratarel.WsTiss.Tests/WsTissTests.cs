/*
 * Sends each TISS operation to each app version through the host and back office. Apps gives the
 * number of leading Operacoes rows each app serves, and Casos crosses the two. Three further tests
 * cover the request and reply log of WsTiss30301, a back-office refusal surfacing as a SOAP fault,
 * and WsTiss30303's file-system integration called in-process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Fenbetec.Dominio.Extensoes;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303;
using Xunit;
using static Pelnerex.Dratarel.WsTiss.Tests.Host;
using static Pelnerex.Tests.HostRun;

namespace Pelnerex.Dratarel.WsTiss.Tests
{
    [Collection("host")]
    public class WsTissTests
    {
        /// <summary>
        /// Operations are taken from the start of Operacoes: 8 for 3.02.01 to 3.03.03, 11 for
        /// 3.05.00 and 12 for 4.00.01. Reordering Operacoes therefore changes which operations each
        /// version is tested with.
        /// </summary>
        static readonly (string App, string Padrao, int Operacoes)[] Apps =
        {
            ("WsTiss30201", "3.02.01", 8), ("WsTiss30301", "3.03.01", 8), ("WsTiss30302", "3.03.02", 8),
            ("WsTiss30303", "3.03.03", 8), ("WsTiss30500", "3.05.00", 11), ("WsTiss40001", "4.00.01", 12),
        };

        // operation, request, its code, reply, and an element of the reply with the value built from the request
        // (the status request asks for guide 999, which the back office never authorized: glosa 1307)
        static readonly (string Op, string Pedido, string Tipo, string Resposta, string Campo, string Valor)[] Operacoes =
        {
            ("tissCancelaGuia", "cancelaGuiaWS", "CANCELA_GUIA", "reciboCancelaGuiaWS", "numeroGuiaPrestador", "555"),
            ("tissLoteAnexo", "loteAnexoWS", "ENVIO_ANEXO", "protocoloRecebimentoAnexoWS", "nrProtocoloRecebimento", "900000000042"),
            ("tissLoteGuias", "loteGuiasWS", "ENVIO_LOTE_GUIAS", "protocoloRecebimentoWS", "numeroProtocolo", "900000000042"),
            ("tissSolicitacaoDemonstrativoRetorno", "solicitacaoDemonstrativoRetornoWS", "SOLIC_DEMONSTRATIVO_RETORNO", "demonstrativoRetornoWS", "protocoloSolicitacaoDemonstrativo", "900000000077"),
            ("tissSolicitacaoProcedimento", "solicitacaoProcedimentoWS", "SOLICITACAO_PROCEDIMENTOS", "autorizacaoProcedimentoWS", "numeroGuiaPrestador", "555"),
            ("tissSolicitacaoStatusAutorizacao", "solicitacaoStatusAutorizacaoWS", "SOLICITA_STATUS_AUTORIZACAO", "situacaoAutorizacaoWS", "codigoGlosa", "1307"),
            ("tissSolicitacaoStatusProtocolo", "solicitacaoStatusProtocoloWS", "SOLIC_STATUS_PROTOCOLO", "situacaoProtocoloWS", "numeroLote", "42"),
            ("tissVerificaElegibilidade", "pedidoElegibilidadeWS", "VERIFICA_ELEGIBILIDADE", "respostaElegibilidadeWS", "respostaSolicitacao", "S"),
            ("tissComunicacaoBeneficiario", "comunicacaoBeneficiarioWS", "COMUNICACAO_BENEFICIARIO", "reciboComunicacaoWS", "numeroCarteira", "12345678901234567"),
            ("tissRecursoGlosa", "loteRecursoGlosaWS", "RECURSO_GLOSA", "protocoloRecebimentoRecursoWS", "nrProtocoloRecursoGlosa", "900000000042"),
            ("tissSolicitacaoStatusProtocoloRecurso", "solicitacaoStatusRecursoGlosaWS", "SOLIC_STATUS_RECURSO_GLOSA", "situacaoProtocoloRecursoWS", "numeroLote", "42"),
            ("tissEnvioDocumentos", "envioDocumentoWS", "ENVIO_DOCUMENTO", "reciboDocumentosWS", "protocoloDoc", "900000000007"),
        };

        /// <summary>
        /// With the counts in Apps this gives 4 × 8 + 11 + 12 = 55 cases.
        /// </summary>
        public static IEnumerable<object[]> Casos => Apps.SelectMany(a => Operacoes.Take(a.Operacoes).Select(o => new object[] { a.App, o.Op }));

        [Theory]
        [MemberData(nameof(Casos))]
        public void PedidoSoap_VoltaComARespostaDoBackOffice(string app, string operacao)
        {
            var padrao = Apps.Single(a => a.App == app).Padrao;
            var op = Operacoes.Single(o => o.Op == operacao);

            // The path is app/operation.asmx, and the default sequencial 77 is sent.
            var resposta = Postar($"{app}/{operacao}.asmx", Pedido(op.Pedido, op.Tipo, padrao, operacao));

            Assert.Equal(op.Resposta, resposta.Name.LocalName);
            var cabecalho = resposta.Element(Tiss + "cabecalho");
            // The reply must echo the request's sequencial, 77.
            Assert.Equal("77", cabecalho.Descendants(Tiss + "sequencialTransacao").Single().Value);
            // The whole text of the reply's origem must be 123456, the registroANS the request
            // sent as destino.
            Assert.Equal("123456", cabecalho.Element(Tiss + "origem").Value);
            // The suffix adrao matches both versaoPadrao and Padrao; Single requires exactly one
            // such element.
            Assert.Equal(padrao, cabecalho.Elements().Single(e => e.Name.LocalName.EndsWith("adrao")).Value);
            Assert.Equal(op.Valor, resposta.Descendants(Tiss + op.Campo).First().Value);
        }

        [Fact]
        public void WsTiss30301_CancelaGuia_GravaPedidoERespostaNoLog()
        {
            // Takes a yyyyMMddHHmmss stamp one second early. Log names are compared ordinally
            // against it, so only files whose names sort at or after it are read.
            var antes = DateTime.Now.AddSeconds(-1).ToString("yyyyMMddHHmmss");

            // Sequencial 78 tells this request apart from the theory's 77 in the logs.
            Postar("WsTiss30301/tissCancelaGuia.asmx", Pedido("cancelaGuiaWS", "CANCELA_GUIA", "3.03.01", "tissCancelaGuia", "78"));

            var logs = Directory.GetFiles(Path.Combine(Raiz, "Pelnerex.Dratarel.WsTiss30301", "logs"), "*tissCancelaGuia.log")
                .Where(f => string.CompareOrdinal(Path.GetFileName(f), antes) >= 0).Select(File.ReadAllText).ToList();
            // A single log must hold the request, its sequencial 78, the reply and
            // CANCELAMENTO_GUIA_RECIBO.
            Assert.Contains(logs, l => l.Contains("<cancelaGuiaWS") && l.Contains("<sequencialTransacao>78<")
                && l.Contains("<reciboCancelaGuiaWS") && l.Contains("CANCELAMENTO_GUIA_RECIBO"));
        }

        [Fact]
        public void WsTiss30301_LoteGuiasRecusadoPeloBackOffice_VoltaComoFalhaSoap()
        {
            // Rebuilds loteGuiasWS with every child except cabecalho.
            var semCabecalho = new XElement(Tiss + "loteGuiasWS", XElement.Parse(Pedido("loteGuiasWS", "ENVIO_LOTE_GUIAS", "3.03.01", "tissLoteGuias"))
                .Elements().Where(e => e.Name.LocalName != "cabecalho"));

            var resposta = Postar("WsTiss30301/tissLoteGuias.asmx", semCabecalho.ToString());

            Assert.Equal("Fault", resposta.Name.LocalName);
            // The faultstring must contain this prefix; any text after it may vary.
            Assert.Contains("Exception Call Web Service Progress: ", resposta.Element("faultstring").Value);
        }

        [Fact]
        public void WsTiss30303_IntegracaoFileSystem_RespondePelasPastasERemoveARespostaLida()
        {
            // HHmmssfff changes between calls within a day. It serves as the sequencial and as the
            // name of the reply file checked below.
            var sequencial = DateTime.Now.ToString("HHmmssfff");
            var pedido = Pedido("cancelaGuiaWS", "CANCELA_GUIA", "3.03.03", "tissCancelaGuia", sequencial).XmlToObject<cancelaGuiaWS>();
            // The call below runs inside the test process rather than over HTTP, so the
            // process-wide current directory is set to Raiz first.
            Directory.SetCurrentDirectory(Raiz);

            var recibo = new Pelnerex.Dratarel.WsTiss30303.tissCancelaGuia().tissCancelaGuia_Operation(pedido);

            Assert.Equal(sequencial, recibo.cabecalho.identificacaoTransacao.sequencialTransacao);
            Assert.Contains("555", recibo.ToXmlString());
            // After the call, the reply file named by the sequencial must no longer exist under
            // .run/backoffice/retorno.
            Assert.False(File.Exists(Path.Combine(Raiz, ".run", "backoffice", "retorno", sequencial + ".xml")));
        }
    }
}
