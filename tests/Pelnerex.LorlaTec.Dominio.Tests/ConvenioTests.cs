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
            // A base already ending in WsTiss30303 only gets the operation appended. Any other
            // base gets Tiss30303Ws/ inserted first.
            var convenio = new Convenio { UrlWebServiceTiss = urlBase };

            Assert.Equal(esperada, convenio.RetornaUrlTissVerificaElegibilidade(VersaoTiss.V30303));
        }
    }
}
