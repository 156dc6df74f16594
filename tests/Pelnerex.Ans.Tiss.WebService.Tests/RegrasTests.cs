/*
 * Runs the 3.05.00 service classes in process against the ReqTxt and RetTxt folders named in
 * App.config. Each test first writes a reply line into RetTxt under the name
 * type-provider-sequential, then calls the operation. It then checks the typed response, that the
 * reply file no longer exists, and, for the lot, the request line the service left in ReqTxt.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500;
using Pelnerex.Ans.Tiss.WebService._30500;
using Xunit;

namespace Pelnerex.Ans.Tiss.WebService.Tests
{
    // ReqTxt and RetTxt of the in-process tests: the folders the test project's App.config names.
    public sealed class PastasTiss : IDisposable
    {
        /// <summary>
        /// Responder and the ReqTxt check combine this path with the folder names, which matches
        /// the created folders only when App.config points them inside tiss30500.
        /// </summary>
        public readonly string Pasta = Path.GetFullPath("tiss30500");

        public PastasTiss()
        {
            Directory.CreateDirectory(Path.GetFullPath(ConfigurationManager.AppSettings["ReqTxt"]));
            Directory.CreateDirectory(Path.GetFullPath(ConfigurationManager.AppSettings["RetTxt"]));
        }

        /// <summary>
        /// As a class fixture it is disposed once, after all tests, and the recursive delete
        /// removes every request and reply file.
        /// </summary>
        public void Dispose() => Directory.Delete(Pasta, true);
    }

    // The service classes in-process; each test writes the reply file itself.
    public class RegrasTests : IClassFixture<PastasTiss>
    {
        private readonly string pasta;

        public RegrasTests(PastasTiss pastas) => pasta = pastas.Pasta;

        /// <summary>
        /// Returns the reply path so a test can check afterwards that the service removed it.
        /// </summary>
        private string Responder(string arquivo, string linha)
        {
            var retorno = Path.Combine(pasta, "RetTxt", arquivo);
            File.WriteAllText(retorno, linha);
            return retorno;
        }

        /// <summary>
        /// Row one expects code 1001 and its description with the accent removed and the code
        /// prefixed; row two, with unknown code 9999, expects dm_tipoGlosa.Item and "9999 GLOSA DA
        /// OPERADORA".
        /// </summary>
        [Theory]
        [InlineData("201", "1;1001;CARTEIRA INVÁLIDA;;555;", dm_tipoGlosa.Item1001, "1001 CARTEIRA INVALIDA")]
        [InlineData("202", "0;9999;GLOSA DA OPERADORA;;555;", dm_tipoGlosa.Item, "9999 GLOSA DA OPERADORA")]
        public void Lote_glosado_da_o_motivo_de_glosa(string sequencial, string linha, dm_tipoGlosa codigo, string descricao)
        {
            var arquivo = $"ENVIO_LOTE_GUIAS-123-{sequencial}.txt";
            var retorno = Responder(arquivo, linha);

            // IsType asserts that recebimentoLote.Item is a glosa rather than a protocol, and
            // casts it.
            var glosa = Assert.IsType<ct_motivoGlosa>(new tissLoteGuias().tissLoteGuias_Operation(Pedidos.Lote(sequencial)).recebimentoLote.Item);
            Assert.Equal(codigo, glosa.codigoGlosa);
            Assert.Equal(descricao, glosa.descricaoGlosa);
            Assert.False(File.Exists(retorno));
            // The request line written for the default consultation guide, fields separated by
            // ";".
            Assert.Equal("CONSULTA;123;555;;0012345;22;10101012;1", File.ReadAllText(Path.Combine(pasta, "ReqTxt", arquivo)));
        }

        [Fact]
        public void Lote_aceito_devolve_o_prestador_com_a_identificacao_do_pedido()
        {
            // The reply has an empty code and description and gives operator guide OP555.
            Responder("ENVIO_LOTE_GUIAS-123-204.txt", "0;;;OP555;555;1");

            var protocolo = Assert.IsType<ct_protocoloRecebimento>(new tissLoteGuias().tissLoteGuias_Operation(Pedidos.Lote("204")).recebimentoLote.Item);
            Assert.Equal(ItemChoiceType1.codigoPrestadorNaOperadora, protocolo.dadosPrestador.ItemElementName);
            // The protocol echoes the provider from the request header, as
            // codigoPrestadorNaOperadora.
            Assert.Equal("123", protocolo.dadosPrestador.Item);
        }

        [Fact]
        public void Solicitacao_glosada_da_status_negado_com_motivos_de_negativa()
        {
            var retorno = Responder("SOLICITACAO_PROCEDIMENTOS-123-203.txt", "1;1801;PROCEDIMENTO INVALIDO;;555;");

            var autorizacao = (ctm_autorizacaoServico)new tissSolicitacaoProcedimento()
                .tissSolicitacaoProcedimento_Operation(Pedidos.SolicitacaoSpSadt("203")).autorizacaoProcedimento.Item;
            // The test expects Item3 as the denied status.
            Assert.Equal(dm_statusSolicitacao.Item3, autorizacao.statusSolicitacao);
            Assert.Equal(dm_tipoGlosa.Item1801, autorizacao.servicosAutorizados.Single().motivosNegativa.Single().codigoGlosa);
            // A denied request carries no senha.
            Assert.Null(autorizacao.dadosAutorizacao.senha);
            Assert.False(File.Exists(retorno));
        }
    }
}
