using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Xunit;

namespace Pelnerex.LorlaTec.Dominio.Tests
{
    public class ConvenioTests
    {
        [Theory]
        [InlineData("http://localhost:8080/WsTiss30303", "http://localhost:8080/WsTiss30303/tissVerificaElegibilidade.asmx")]
        [InlineData("https://tiss.operadora.example", "https://tiss.operadora.example/Tiss30303Ws/tissVerificaElegibilidade.asmx")]
        public void UrlDeElegibilidadeDependeDaBase(string urlBase, string esperada)
        {
            var convenio = new Convenio { UrlWebServiceTiss = urlBase };

            // For V30303 the expected version segment is Tiss30303Ws, and the page
            // tissVerificaElegibilidade.asmx always comes last.
            Assert.Equal(esperada, convenio.RetornaUrlTissVerificaElegibilidade(VersaoTiss.V30303));
        }

        [Theory]
        [InlineData("www.operadora.com.br")]
        [InlineData("operadora.com.br")]
        public void DominioDoEmailVemDoWebSite(string webSite)
        {
            var convenio = new Convenio { WebSite = webSite };

            Assert.Equal("123@operadora.com.br", convenio.RetornaDominioEmail("123"));
        }
    }
}
