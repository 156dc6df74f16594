/*
 * Parses back-office XML replies that are written without a namespace. SetNamespaces first places
 * them in the integration schema namespace, then XmlToObject deserializes them into the ViewModel
 * types. The tests check an IR reply that carries an error, the newborn flag of an authorization,
 * and a boleto written back with ToXmlString.
 */
using Fenbetec.Dominio.Extensoes;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.ProcedimentoSemExecucao;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Boleto;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Ir;
using Xunit;

namespace Pelnerex.Dratarel.Integracao.Tests
{
    public class RespostaBackOfficeTests
    {
        [Fact]
        public void RespostaIrDoBackOfficeComErro_ReescritaComo003_LeOErro()
        {
            var dados = "<RespostaIR><Cabecalho><NomeSistema>APS</NomeSistema></Cabecalho>"
                      + "<Erro><Codigo>1020</Codigo><Descricao>Contrato inexistente</Descricao></Erro></RespostaIR>";

            var resposta = dados.SetNamespaces("http://operadora.example/integracao/schemas", true).XmlToObject<RespostaIR>();

            Assert.Equal("APS", resposta.Cabecalho.NomeSistema);
            // For an error reply, Item must hold an Erro. Assert.IsType fails otherwise and
            // returns the cast object.
            var erro = Assert.IsType<Erro>(resposta.Item);
            // DescricaoCompleta must include both the error code and its description.
            Assert.Contains("1020", erro.DescricaoCompleta());
            Assert.Contains("Contrato inexistente", erro.DescricaoCompleta());
        }

        [Fact]
        public void RespostaGuiasComAtendimentoRNSim_IndicaAtendimentoAoRecemNascido()
        {
            var dados = "<RespostaGuias><autorizacaoServicos><autorizacaoServico><dadosBeneficiario><numeroCarteira>0032000012345</numeroCarteira>"
                      + "<atendimentoRN>S</atendimentoRN></dadosBeneficiario></autorizacaoServico></autorizacaoServicos></RespostaGuias>";

            var resposta = dados.SetNamespaces("http://operadora.example/integracao/schemas", true).XmlToObject<RespostaProcedimentoSemExecucao>();

            // An atendimentoRN value of "S" must map to true.
            Assert.True(resposta.AutorizacaoServicos.AutorizacaoServico[0].DadosBeneficiario.RetornaAtendimentoRN());
        }

        [Fact]
        public void RespostaBoletoSemDataVencimentoOriginal_ReescritaComo003_LevaAsOutrasDatas()
        {
            var dados = "<RespostaBoleto><Boleto><DadosBoleto><DataVencimento>2024-05-20</DataVencimento></DadosBoleto></Boleto></RespostaBoleto>";

            var xml = dados.SetNamespaces("http://operadora.example/integracao/schemas", true).XmlToObject<RespostaBoleto>().ToXmlString();

            // The due date is read in dash form and written back in slash form.
            Assert.Contains("<DataVencimento>2024/05/20</DataVencimento>", xml);
            // An original due date that was missing from the input must not appear in the output.
            Assert.DoesNotContain("DataVencimentoOriginal", xml);
        }
    }
}
