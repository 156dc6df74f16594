/*
 * End-to-end tests of 019's three SOAP pages on the shared Host, answered by the TissFileExchange
 * program. Through IClassFixture xUnit builds one Host for the whole class; ClienteTiss posts each
 * request and turns a SOAP fault into an InvalidOperationException. Each test gives Pedidos its
 * own sequencial. Expected operator numbers follow TissFileExchange's Responder: with no
 * NumeroGuiaOperadora in the record it answers "OP" plus the provider guide, so "555" gives
 * "OP555".
 */
using System.Linq;
using System;
using Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500;
using Xunit;

namespace Pelnerex.Ans.Tiss.WebService.Tests
{
    // Through ./run: 019 on the host, answered by the TissFileExchange stand-in.
    public class HostTests : IClassFixture<Host>
    {
        [Fact]
        public void Cancelamento_devolve_o_recibo_com_a_guia_cancelada()
        {
            var recibo = new ClienteTiss("tissCancelaGuia").Cancela(Pedidos.Cancelamento("101"));

            var guia = ((ct_guiaCancelamentoRecibo)recibo.reciboCancelaGuia.Item).guiasCanceladas.Single();
            Assert.Equal("555", guia.numeroGuiaPrestador);
            Assert.Equal(dm_statusCancelamento.Item1, guia.statusCancelamento);
        }

        [Fact]
        public void Cancelamento_com_origem_registroANS_devolve_o_recibo()
        {
            var pedido = Pedidos.Cancelamento("106");
            // The origin is given as the registroANS "999999".
            pedido.cabecalho.origem.Item = "999999";

            var recibo = new ClienteTiss("tissCancelaGuia").Cancela(pedido);

            Assert.Equal("555", ((ct_guiaCancelamentoRecibo)recibo.reciboCancelaGuia.Item).guiasCanceladas.Single().numeroGuiaPrestador);
        }

        [Fact]
        public void Lote_de_uma_consulta_devolve_o_protocolo_com_o_numero_da_operadora()
        {
            var protocolo = new ClienteTiss("tissLoteGuias").Lote(Pedidos.Lote("102"));

            var detalhe = Assert.IsType<ct_protocoloRecebimento>(protocolo.recebimentoLote.Item).detalheProtocolo;
            Assert.Equal("OP555", detalhe.numeroProtocolo);
            Assert.Equal("OP555", ((ct_guiaDados)detalhe.dadosGuiasProtocolo.Items.Single()).numeroGuiaOperadora);
        }

        [Fact]
        public void Lote_de_duas_consultas_devolve_o_protocolo_com_as_duas_guias()
        {
            var pedido = Pedidos.Lote("107");
            // The second guide comes from a separate Pedidos.Lote call, so it is a distinct
            // object; renumbered 556 and appended, it is expected back after the first, as OP555
            // then OP556.
            var segunda = (ctm_consultaGuia)Pedidos.Lote("107").loteGuias.guiasTISS.Items.Single();
            segunda.cabecalhoConsulta.numeroGuiaPrestador = "556";
            pedido.loteGuias.guiasTISS.Items = pedido.loteGuias.guiasTISS.Items.Append(segunda).ToArray();

            var detalhe = Assert.IsType<ct_protocoloRecebimento>(new ClienteTiss("tissLoteGuias").Lote(pedido).recebimentoLote.Item).detalheProtocolo;
            Assert.Equal(new[] { "OP555", "OP556" }, detalhe.dadosGuiasProtocolo.Items.Cast<ct_guiaDados>().Select(x => x.numeroGuiaOperadora));
        }

        [Fact]
        public void Solicitacao_SpSadt_devolve_a_autorizacao_com_senha_e_quantidade()
        {
            var autorizacao = (ctm_autorizacaoServico)new ClienteTiss("tissSolicitacaoProcedimento")
                .Solicita(Pedidos.SolicitacaoSpSadt("103")).autorizacaoProcedimento.Item;

            Assert.Equal(dm_statusSolicitacao.Item1, autorizacao.statusSolicitacao);
            Assert.Equal("OP555", autorizacao.dadosAutorizacao.senha);
            // Responder echoes the record's Quantidade as QuantidadeAutorizada.
            Assert.Equal("3", autorizacao.servicosAutorizados.Single().quantidadeAutorizada);
        }

        /// <summary>
        /// The text need only appear in the fault message, which ClienteTiss takes from
        /// faultstring; one case uses a provider code with a slash, the other an empty
        /// ctm_spsadtGuia.
        /// </summary>
        [Theory]
        [InlineData("104", "12/3", false, "not allowed in a file name")]
        [InlineData("105", "123", true, "NotSupportedException")]
        public void Lote_recusado_da_falha_SOAP(string sequencial, string prestador, bool guiaSpSadt, string mensagem)
        {
            var guia = guiaSpSadt ? new ctm_spsadtGuia() : null;

            var falha = Assert.Throws<InvalidOperationException>(() => new ClienteTiss("tissLoteGuias").Lote(Pedidos.Lote(sequencial, guia, prestador)));
            Assert.Contains(mensagem, falha.Message);
        }
    }
}
