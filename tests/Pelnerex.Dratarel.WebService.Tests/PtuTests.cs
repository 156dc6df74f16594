/*
 * Tests WebServicePtu's Send, Sispac and MovimentacaoBeneficiarios operations and Service1's Send
 * through Chamar. Chamar wraps named parameters in an element of the Integracao or Vendor
 * namespace and returns the reply's text. PTU messages built by Ptu or Lote travel as the text of
 * the xml parameter, and the tests parse the returned text again as XML. Tests that create a
 * beneficiary take a clock-based card from CartaoNovo, so the number varies from run to run;
 * Delete posts its own card first.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Xunit;
using static Pelnerex.Dratarel.WebService.Tests.Host;

namespace Pelnerex.Dratarel.WebService.Tests
{
    /// <summary>WebServicePtu (PTU WSD, SisPac, CadBenef) and WebServicePtuBatch through the host and their stand-ins.</summary>
    [Collection("host")]
    public class PtuTests
    {
        const string Integracao = "http://integracao.example/schemas";
        const string Vendor = "http://vendor.example/integracao/schemas";
        /// <summary>
        /// Placed before the body by Ptu; the refusal test passes an empty string instead to leave
        /// the header out.
        /// </summary>
        const string Cabecalho = "<cabecalhoTransacao><codigoTransacao>00600</codigoTransacao><codigoDaldarenPrestadora>51</codigoDaldarenPrestadora><codigoDaldarenOrigemBeneficiario>32</codigoDaldarenOrigemBeneficiario></cabecalhoTransacao>";
        /// <summary>
        /// Shared by the version 9100 test and both refusal tests. Its numeroTransacaoPrestadora
        /// 4711 must come back in the reply.
        /// </summary>
        const string PedidoAutorizacao = "<numeroTransacaoPrestadora>4711</numeroTransacaoPrestadora><identificacaoBeneficiario><codigoDaldaren>32</codigoDaldaren><codigoIdentificacao>0032000012345</codigoIdentificacao></identificacaoBeneficiario>"
            + "<blocoServicoPedido><pedidoServico><servico><sqitem>1</sqitem><tipoTabela>22</tipoTabela><codigoServico>10101012</codigoServico></servico><quantidadeServico>2</quantidadeServico></pedidoServico></blocoServicoPedido>";

        /// <summary>
        /// Builds the root in the versioned PTU namespace, then the header, then the body wrapped
        /// in an element named after the root minus its last two characters. For example, raiz
        /// pedidoAutorizacaoWS with V91_00 gives an inner element pedidoAutorizacao. Children
        /// inherit the default namespace, and raiz must be at least two characters long.
        /// </summary>
        static string Ptu(string versao, string raiz, string corpo, string cabecalho = Cabecalho) =>
            $"<{raiz} xmlns=\"http://ptu.daldaren.coop.br/schemas/{versao}\">{cabecalho}<{raiz.Substring(0, raiz.Length - 2)}>{corpo}</{raiz.Substring(0, raiz.Length - 2)}></{raiz}>";

        /// <summary>
        /// tipoOperacao is always 1 here. The PTU message goes in as element text, so XElement
        /// escapes it and the service receives it as a string.
        /// </summary>
        static string Send(int versao, int metodo, string xml) =>
            Chamar("WebServicePtu", Integracao, "Send", ("versao", versao), ("tipoOperacao", 1), ("codigoMetodo", metodo), ("xml", xml));

        [Theory]
        [InlineData(6000, 5, "V60_00", "consultaDadosBeneficiarioWS", "<numeroTransacaoPrestadora>4711</numeroTransacaoPrestadora><codigoIdentificacao>0032000012345</codigoIdentificacao>", "respostaConsultaDadosBeneficiarioWS", "nomeCompleto", "João Conceição Araújo")]
        [InlineData(9100, 1, "V91_00", "pedidoAutorizacaoWS", PedidoAutorizacao, "respostaPedidoAutorizacaoWS", "nomeBeneficiario", "João Conceição Araújo")]
        public void Send_LevaOPedidoAoWsdDaVersaoEVoltaComARespostaDele(int versao, int metodo, string ns, string raiz, string corpo, string resposta, string campo, string valor)
        {
            // Send returns text; it is parsed here so the reply can be checked as XML.
            var xml = XElement.Parse(Send(versao, metodo, Ptu(ns, raiz, corpo)));

            XNamespace ptu = "http://ptu.daldaren.coop.br/schemas/" + ns;
            Assert.Equal(ptu + resposta, xml.Name);
            // Both rows send transaction 4711, and the reply must echo it.
            Assert.Equal("4711", xml.Descendants(ptu + "numeroTransacaoPrestadora").First().Value);
            Assert.Equal(valor, xml.Descendants(ptu + campo).First().Value);
        }

        [Fact]
        public void Send_PedidoQueOWsdRecusa_VoltaComAFaultstringDele()
        {
            // An empty cabecalho drops the header from the message. The result is plain text, the
            // faultstring, rather than XML.
            var resposta = Send(9100, 1, Ptu("V91_00", "pedidoAutorizacaoWS", PedidoAutorizacao, cabecalho: ""));

            Assert.Equal("Mensagem sem cabecalhoTransacao", resposta);
        }

        [Fact]
        public void Send_VersaoQueOServicoNaoConhece_NaoEstaHomologada()
        {
            // Version 5000 has no row in the first theory; the answer is a message naming the
            // version.
            var resposta = Send(5000, 1, Ptu("V50_00", "pedidoAutorizacaoWS", PedidoAutorizacao));

            Assert.Equal("A versão 5000 do PTU não está homologada!", resposta);
        }

        [Fact]
        public void Sispac_ConsultaComTokenECookie_VoltaComOsPacotesDosFiltros()
        {
            // Filters by item and status. The reply and its children carry no namespace, which is
            // why the checks below use plain names.
            var consulta = "<consulta><cd_item>31009166</cd_item><st_pacote>1</st_pacote></consulta>";

            var retorno = XElement.Parse(Chamar("WebServicePtu", Integracao, "Sispac", ("consultaPacoteXml", consulta)));

            Assert.Equal("retorno", retorno.Name.LocalName);
            Assert.Equal("1", retorno.Element("total").Value);
            Assert.Equal("70001", retorno.Descendants("cd_pacote").Single().Value);
            Assert.Equal("Sucesso", retorno.Descendants("ds_status_execucao").Single().Value);
        }

        /// <summary>
        /// The same movement message serves Post, Patch and Delete; only the card differs.
        /// </summary>
        static string Movimentacao(string cartao) =>
            "<MovimentacaoCadastralEnvio><cabecalho><codigoControleTransacao>77</codigoControleTransacao><daldaren><codigoDaldarenOrigem>32</codigoDaldarenOrigem></daldaren></cabecalho>"
            + $"<dadosBeneficiario><carteirinhaBeneficiario>{cartao}</carteirinhaBeneficiario><dataExclusaoBeneficiario>2024-06-30</dataExclusaoBeneficiario><motivoExclusaoBeneficiario>41</motivoExclusaoBeneficiario></dadosBeneficiario>"
            + "<dadosPlano><dataFimVigencia>2024-06-30</dataFimVigencia></dadosPlano></MovimentacaoCadastralEnvio>";

        /// <summary>
        /// The suffix completes the operation name: Post calls MovimentacaoBeneficiariosPost. The
        /// returned text is parsed.
        /// </summary>
        static XElement CadBenef(string metodo, string movimentacao) =>
            XElement.Parse(Chamar("WebServicePtu", Integracao, "MovimentacaoBeneficiarios" + metodo, ("movimentacaoXml", movimentacao)));

        /// <summary>
        /// Prefixes 0099 to the tick count from its tenth digit on. While Ticks has 18 digits this
        /// gives 13 characters, the length of the other cards.
        /// </summary>
        static string CartaoNovo() => "0099" + DateTime.Now.Ticks.ToString().Substring(9);

        /// <summary>
        /// Walks dadosBeneficiario, statusProcessamento, StatusProcessamento; a missing step throws
        /// NullReferenceException, which fails the test.
        /// </summary>
        static XElement Status(XElement retorno) => retorno.Element("dadosBeneficiario").Element("statusProcessamento").Element("StatusProcessamento");

        [Fact]
        public void MovimentacaoBeneficiariosPost_IncluiOBeneficiario()
        {
            var cartao = CartaoNovo();

            var retorno = CadBenef("Post", Movimentacao(cartao));

            Assert.Equal("S", Status(retorno).Element("status").Value);
            // The expected control code is CB followed by the card that was sent.
            Assert.Equal("CB" + cartao, retorno.Element("dadosBeneficiario").Element("codigoControleDaldarenBrasil").Value);
        }

        [Fact]
        public void MovimentacaoBeneficiariosPatch_AlteraOBeneficiarioDoCaminho()
        {
            var retorno = CadBenef("Patch", Movimentacao("0032000067890"));

            Assert.Equal("S", Status(retorno).Element("status").Value);
            Assert.Equal("0032000067890", retorno.Element("dadosBeneficiario").Element("carteirinhaBeneficiario").Value);
        }

        [Fact]
        public void MovimentacaoBeneficiariosDelete_ExcluiOBeneficiario()
        {
            var cartao = CartaoNovo();
            // Creates the beneficiary first so Delete has a record to remove; this reply is not
            // checked.
            CadBenef("Post", Movimentacao(cartao));

            var retorno = CadBenef("Delete", Movimentacao(cartao));

            Assert.Equal("S", Status(retorno).Element("status").Value);
            Assert.Equal("41", retorno.Element("dadosBeneficiario").Element("motivoExclusaoBeneficiario").Value);
        }

        [Fact]
        public void MovimentacaoBeneficiariosDelete_RecusadoPeloCadBenef_VoltaComStatusEECodigoEMensagemDele()
        {
            // Card 0098000000000 is never posted by these tests, and the refusal is expected with
            // status E and code CB003.
            var status = Status(CadBenef("Delete", Movimentacao("0098000000000")));

            Assert.Equal("E", status.Element("status").Value);
            Assert.Equal("CB003", status.Element("codigoMensagem").Value);
            Assert.Equal("Beneficiário 0098000000000 não cadastrado", status.Element("descricaoMensagem").Value);
        }

        /// <summary>
        /// Always two beneficiario entries, which is why the reply must report
        /// quantidadeBeneficiarios 2. The protocol expected for lot 321 is 900000000321.
        /// </summary>
        static string Lote(string numero) =>
            $"<loteInadimplencia xmlns=\"http://ptu.daldaren.coop.br/schemas/batch\"><numeroLote>{numero}</numeroLote><beneficiario><codigo>1</codigo></beneficiario><beneficiario><codigo>2</codigo></beneficiario></loteInadimplencia>";

        /// <summary>
        /// Unlike WebServicePtu, versao is a string here, and codigoMetodo is always
        /// setLoteInadimplencia.
        /// </summary>
        static string PtuBatch(string versao, int tipoOperacao, string xml) =>
            Chamar("Service1", Vendor, "Send", ("versao", versao), ("tipoOperacao", tipoOperacao), ("codigoMetodo", "setLoteInadimplencia"), ("xml", xml));

        /// <summary>
        /// Each row pairs a version and operation type with the versaoServico the reply must name.
        /// </summary>
        [Theory]
        [InlineData("9.1", 2, "v1")]
        [InlineData("10.0", 1, "v2")]
        public void PtuBatchSend_LevaOLoteAoServidorDoTipoDeOperacaoEVoltaComARespostaDele(string versao, int tipoOperacao, string servico)
        {
            var resposta = XElement.Parse(PtuBatch(versao, tipoOperacao, Lote("321")));

            XNamespace ns = "http://ptu.daldaren.coop.br/schemas/batch";
            Assert.Equal(ns + "respostaSolicitarBaixa", resposta.Name);
            Assert.Equal("900000000321", resposta.Element(ns + "protocolo").Value);
            Assert.Equal("2", resposta.Element(ns + "quantidadeBeneficiarios").Value);
            Assert.Equal(servico, resposta.Element(ns + "versaoServico").Value);
        }

        [Fact]
        public void PtuBatchSend_Versao80_NaoEstaHomologada()
        {
            // Only part of the message is checked, so text around it may vary.
            Assert.Contains("não está homologada", PtuBatch("8.0", 2, Lote("321")));
        }
    }
}
