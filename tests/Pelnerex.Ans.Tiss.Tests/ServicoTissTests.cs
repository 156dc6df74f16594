/*
 * Tests the TISS service classes by building request XML from small string helpers and checking
 * the validation result, the fields the service keeps, and its messages. The helpers nest inside
 * each other: each Guia goes into a Lote, and the Lote goes either into a bare loteGuiasWS with a
 * Cabecalho or into a signed mensagemTISS envelope. Results such as NumeroLote, GuiasLoteVm and
 * Mensagens are read from the service instance after the call, so each test starts with a new
 * instance. The protocol test that fills guides first runs ValidaXmlLoteGuia on the same instance,
 * so GuiasLoteVm already holds G1 and G2 when the protocol arrives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40100;
using Pelnerex.Ans.Tiss.Dominio.Servicos;
using Xunit;

namespace Pelnerex.Ans.Tiss.Tests
{
    public class ServicoTissTests
    {
        /// <summary>
        /// Used as the default xmlns on every root, so all unprefixed elements built below land in
        /// the TISS namespace.
        /// </summary>
        private const string Ans = "http://www.ans.gov.br/padroes/tiss/schemas";

        /// <summary>
        /// The tipo goes into tipoTransacao, which is what the envelope tests vary:
        /// ENVIO_LOTE_GUIAS is accepted and SOLIC_DEMONSTRATIVO_RETORNO is refused.
        /// </summary>
        private static string Cabecalho(string tipo) =>
            $"<cabecalho><identificacaoTransacao><tipoTransacao>{tipo}</tipoTransacao><sequencialTransacao>1</sequencialTransacao>" +
            "<dataRegistroTransacao>2024-05-02</dataRegistroTransacao><horaRegistroTransacao>10:15:00</horaRegistroTransacao></identificacaoTransacao></cabecalho>";

        /// <summary>
        /// Only numeroGuiaPrestador varies, because the assertions check that number (order kept,
        /// asterisk refused, protocol matched per guide); registroANS, card and beneficiary are
        /// fixed.
        /// </summary>
        private static string Guia(string numero) =>
            $"<guiaSP-SADT><cabecalhoGuia><registroANS>123456</registroANS><numeroGuiaPrestador>{numero}</numeroGuiaPrestador></cabecalhoGuia>" +
            "<dadosBeneficiario><numeroCarteira>0011</numeroCarteira><nomeBeneficiario>Ana</nomeBeneficiario></dadosBeneficiario></guiaSP-SADT>";

        /// <summary>
        /// Always lot number 77, with one guiaSP-SADT per argument in argument order, so Lote("G1",
        /// "G2") yields two guides.
        /// </summary>
        private static string Lote(params string[] guias) =>
            $"<loteGuias><numeroLote>77</numeroLote><guiasTISS>{string.Concat(guias.Select(Guia))}</guiasTISS></loteGuias>";

        private static string LoteWs(params string[] guias) =>
            $"<loteGuiasWS xmlns=\"{Ans}\">{Cabecalho("ENVIO_LOTE_GUIAS")}{Lote(guias)}</loteGuiasWS>";

        private static string Envelope(string tipo) =>
            $"<mensagemTISS xmlns=\"{Ans}\" xmlns:ds=\"http://www.w3.org/2000/09/xmldsig#\">{Cabecalho(tipo)}" +
            $"<prestadorParaOperadora>{Lote("G1", "G2")}</prestadorParaOperadora><epilogo><hash>abc</hash></epilogo>" +
            "<ds:Signature Id=\"A1\"><ds:SignedInfo><ds:CanonicalizationMethod Algorithm=\"http://www.w3.org/2001/10/xml-exc-c14n#\"/></ds:SignedInfo>" +
            "<ds:SignatureValue>QUJD</ds:SignatureValue></ds:Signature></mensagemTISS>";

        [Fact]
        public void Lote_com_duas_guias_SP_SADT_e_valido_e_sai_reserializado()
        {
            var servico = new ServicoTiss40100();

            // The out value receives the XML the service writes back, and true means the lot was
            // accepted.
            Assert.True(servico.ValidaXmlLoteGuia(LoteWs("G1", "G2"), out var saida));

            Assert.Equal("77", servico.NumeroLote);
            // The guide numbers must come back in document order.
            Assert.Equal(new[] { "G1", "G2" }, servico.GuiasLoteVm.Select(g => g.NumeroGuiaPrestador));
            // Reading the output back with XmlSerializer shows that it deserializes as loteGuiasWS
            // and still carries both guides.
            var relido = (loteGuiasWS)new XmlSerializer(typeof(loteGuiasWS)).Deserialize(new StringReader(saida));
            Assert.Equal(2, relido.loteGuias.guiasTISS.Items.Length);
        }

        /// <summary>
        /// Each lambda creates its own service for one version and returns validity, output and
        /// Mensagens, so a failing version can print its own messages in the assertion text.
        /// </summary>
        private static readonly Dictionary<string, Func<string, (bool, string, IList<string>)>> Servicos =
            new Dictionary<string, Func<string, (bool, string, IList<string>)>>
            {
                { "30301", xml => { var s = new ServicoTiss30301(); return (s.ValidaXmlLoteGuia(xml, out var x), x, s.Mensagens); } },
                { "30302", xml => { var s = new ServicoTiss30302(); return (s.ValidaXmlLoteGuia(xml, out var x), x, s.Mensagens); } },
                { "30303", xml => { var s = new ServicoTiss30303(); return (s.ValidaXmlLoteGuia(xml, out var x), x, s.Mensagens); } },
                { "30401", xml => { var s = new ServicoTiss30401(); return (s.ValidaXmlLoteGuia(xml, out var x), x, s.Mensagens); } },
                { "30500", xml => { var s = new ServicoTiss30500(); return (s.ValidaXmlLoteGuia(xml, out var x), x, s.Mensagens); } },
                { "40100", xml => { var s = new ServicoTiss40100(); return (s.ValidaXmlLoteGuia(xml, out var x), x, s.Mensagens); } },
            };

        /// <summary>
        /// Yields one theory row per key in Servicos (six rows), so adding a version there also
        /// runs it in the envelope test.
        /// </summary>
        public static IEnumerable<object[]> Versoes => Servicos.Keys.Select(v => new object[] { v });

        [Theory]
        [MemberData(nameof(Versoes))]
        public void Lote_num_mensagemTISS_assinada_e_aceito_com_a_assinatura(string versao)
        {
            var (valido, saida, mensagens) = Servicos[versao](Envelope("ENVIO_LOTE_GUIAS"));

            // On failure the message names the version and joins all of its messages with "; ".
            Assert.True(valido, versao + ": " + string.Join("; ", mensagens));
            // Matching the signature value together with its closing tag shows that the signature
            // block is still present in the output.
            Assert.Contains("QUJD</", saida);
        }

        [Fact]
        public void Envelope_de_outra_transacao_e_recusado()
        {
            var servico = new ServicoTiss40100();

            Assert.False(servico.ValidaXmlLoteGuia(Envelope("SOLIC_DEMONSTRATIVO_RETORNO"), out _));
            // Single() also asserts that exactly one message was produced; the text must match
            // character for character.
            Assert.Equal("O Xml deve ser da transação ENVIO_LOTE_GUIAS e não: SOLIC_DEMONSTRATIVO_RETORNO", servico.Mensagens.Single());
        }

        [Fact]
        public void Guia_com_asterisco_no_numero_e_recusada()
        {
            var servico = new ServicoTiss40100();

            // G1 passes and G*2 carries the asterisk, so the whole lot is refused.
            Assert.False(servico.ValidaXmlLoteGuia(LoteWs("G1", "G*2"), out _));
            // The expected text contains two spaces before "com", so it must be kept exactly as
            // written.
            Assert.Equal("Nº Guia Prestador: G*2  com caracter inválido!", servico.Mensagens.Single());
        }

        /// <summary>
        /// Wraps conteudo in detalheProtocolo after protocol number P9, with the same registroANS
        /// 123456 and lot 77 as the Lote helper.
        /// </summary>
        private static string Protocolo(string conteudo) =>
            $"<protocoloRecebimentoWS xmlns=\"{Ans}\">{Cabecalho("PROTOCOLO_RECEBIMENTO")}<recebimentoLote><protocoloRecebimento>" +
            $"<registroANS>123456</registroANS><numeroLote>77</numeroLote><detalheProtocolo><numeroProtocolo>P9</numeroProtocolo>{conteudo}" +
            "</detalheProtocolo></protocoloRecebimento></recebimentoLote></protocoloRecebimentoWS>";

        /// <summary>
        /// A single reason, expected to become the message "1001 - Carteira invalida": code, " - ",
        /// description.
        /// </summary>
        private const string Glosa1001 = "<motivoGlosa><codigoGlosa>1001</codigoGlosa><descricaoGlosa>Carteira invalida</descricaoGlosa></motivoGlosa>";

        [Fact]
        public void Protocolo_com_glosa_do_lote_vira_mensagem()
        {
            var servico = new ServicoTiss40100();

            // A glosa on the whole lot is still a valid protocol, so the call returns true and the
            // reason becomes a service message.
            Assert.True(servico.ValidaXmlProtocoloRecebimentoWs(Protocolo($"<glosaProtocolo><motivosGlosa>{Glosa1001}</motivosGlosa></glosaProtocolo>")));

            Assert.Equal("P9", servico.NumeroProtocolo);
            Assert.Equal("1001 - Carteira invalida", servico.Mensagens.Single());
        }

        [Fact]
        public void Protocolo_com_glosas_por_guia_preenche_as_guias_do_lote()
        {
            var servico = new ServicoTiss40100();
            // Loading the lot first fills GuiasLoteVm with G1 and G2; the return value is ignored.
            servico.ValidaXmlLoteGuia(LoteWs("G1", "G2"), out _);
            // G1 gets two reasons; G2 gets none but carries operator guide number 555.
            var guias = $"<dadosGuias><numeroGuiaPrestador>G1</numeroGuiaPrestador><glosaGuia>{Glosa1001}" +
                        "<motivoGlosa><codigoGlosa>1002</codigoGlosa><descricaoGlosa>CNS invalido</descricaoGlosa></motivoGlosa></glosaGuia></dadosGuias>" +
                        "<dadosGuias><numeroGuiaPrestador>G2</numeroGuiaPrestador><numeroGuiaOperadora>555</numeroGuiaOperadora></dadosGuias>";

            Assert.True(servico.ValidaXmlProtocoloRecebimentoWs(Protocolo($"<dadosGuiasProtocolo>{guias}</dadosGuiasProtocolo>")));

            // The glosas keep the order of their motivoGlosa elements, each formatted as code -
            // description.
            Assert.Equal(new[] { "1001 - Carteira invalida", "1002 - CNS invalido" }, servico.GuiasLoteVm[0].Glosas);
            Assert.Empty(servico.GuiasLoteVm[1].Glosas);
            Assert.Equal("555", servico.GuiasLoteVm[1].NumeroGuiaOperadora);
        }

        [Theory]
        [InlineData("<cabecalho><versaoPadrao>4.01.00</versaoPadrao></cabecalho>", 40100)]
        [InlineData("<cabecalho><Padrao>3.05.00</Padrao></cabecalho>", 30500)]
        [InlineData("<cabecalho><destino/></cabecalho>", null)]
        public void GetVersaoTiss_le_versaoPadrao_ou_Padrao(string xml, int? versao)
        {
            var servico = new ServicoTiss();

            // Rows expect the dotted version to become its digits as an int, e.g. "4.01.00" gives
            // 40100, read from versaoPadrao or Padrao; with neither element the result is null.
            Assert.Equal(versao, servico.GetVersaoTiss(xml));
            // A version that is found adds no message; a missing one adds exactly the one shown.
            Assert.Equal(versao == null ? new[] { "Versão TISS não encontrada!" } : new string[0], servico.Mensagens);
        }

        [Fact]
        public void ValidaIdentificacaoPrestador_compara_o_prestador_do_cabecalho()
        {
            // The provider code sits under
            // origem/identificacaoPrestador/codigoPrestadorNaOperadora.
            const string xml = "<cabecalho><origem><identificacaoPrestador><codigoPrestadorNaOperadora>4455</codigoPrestadorNaOperadora></identificacaoPrestador></origem></cabecalho>";
            var servico = new ServicoTiss();

            Assert.True(servico.ValidaIdentificacaoPrestador(xml, "4455"));
            Assert.False(servico.ValidaIdentificacaoPrestador(xml, "9999"));
            // Only one message after both calls, so the matching call added none.
            Assert.Equal("Prestador não identificado!", servico.Mensagens.Single());
        }
    }
}
