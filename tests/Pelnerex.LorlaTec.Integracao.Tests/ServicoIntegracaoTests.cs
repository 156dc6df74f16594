/*
 * Runs the integration service against the beneficiary web service served by the shared host. It
 * searches by card number and checks the single beneficiary that comes back. The agreement only
 * carries what the search uses: name, registration, integration system and the web service's base
 * URL.
 */
using System.Linq;
using Pelnerex.Dratarel.Integracao.ObjetosValor;
using Beneficiario = Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.Pesquisa.Beneficiario;
using Convenio = Pelnerex.LorlaTec.Dominio.Entidades.Convenio;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.WebService.Dominio.Servicos;
using Xunit;

namespace Pelnerex.LorlaTec.Integracao.Tests
{
    /// <summary>ServicoIntegracao against 003's integration web services on ./run's host (back office: the stand-in's csv files).</summary>
    [Collection("host")]
    public class ServicoIntegracaoTests
    {
        [Fact]
        public void PesquisaBeneficiario_PorCartao_DevolveOsBeneficiariosDo003()
        {
            // Fails with a readable message, before any search is made, when the host does not
            // serve the web service.
            Assert.True(Host.Responde("WebService/WebServiceBeneficiario.asmx?wsdl"), "./run does not serve 003 (/WebService/)");
            var convenio = new Convenio
            {
                Nome = "Operadora Teste", RegistroAns = "123456", SistemaIntegracao = SistemaIntegracao.Dratarel,
                UrlWebServiceIntegracao = $"{Host.Base}/WebService",
            };
            var servico = new ServicoIntegracao(null, new ServicoSoap());

            // The card is passed with a dot. The beneficiary that comes back is expected to carry
            // the digits only.
            var beneficiarios = (Beneficiario[])servico.PesquisaBeneficiario(TipoPesquisaBeneficiario.NumeroCartao, "0032.000012345", convenio);

            // Checked before the result, so any errors the service gathered show up in the failure
            // output.
            Assert.Empty(servico.Mensagens.Select(m => m.Mensagem));
            var beneficiario = Assert.Single(beneficiarios);
            Assert.Equal("0032000012345", beneficiario.NumeroCartao);
            Assert.Equal("João Conceição Araújo", beneficiario.Nome);
        }
    }
}
