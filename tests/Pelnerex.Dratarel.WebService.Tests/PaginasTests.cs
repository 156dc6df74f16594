/*
 * Fetches each page's WSDL from the host with ?wsdl. The response must succeed, and when an
 * operation name is given it must appear among the name attributes of all wsdl:operation elements
 * in the document. The WebServiceOperadora row passes null, so that page only has to answer and
 * return parseable XML.
 */
using System.Linq;
using System.Net.Http;
using System.Xml.Linq;
using Xunit;
using static Pelnerex.Dratarel.WebService.Tests.Host;
using static Pelnerex.Tests.HostRun;

namespace Pelnerex.Dratarel.WebService.Tests
{
    /// <summary>The pages of 003 that ./run serves: each one's WSDL names the operations of its class.</summary>
    [Collection("host")]
    public class PaginasTests
    {
        [Theory]
        [InlineData("WebServiceBeneficiario", "SolicitacaoQuitacaoDebito")]
        [InlineData("WebServiceEmpresa", "SolicitacaoDemonstrativoCobranca")]
        [InlineData("WebServicePrestador", "StatusLote")]
        [InlineData("WebServiceOperadora", null)]
        [InlineData("WebServicePtu", "MovimentacaoBeneficiariosDelete")]
        [InlineData("Service1", "Send")]
        public void Pagina_ServeOWsdlDaSuaClasse(string pagina, string operacao)
        {
            using (var cliente = new HttpClient())
            {
                var resposta = cliente.GetAsync($"http://127.0.0.1:{Porta}/WebService/{pagina}.asmx?wsdl").Result;

                // The page name is the assertion message, so a failing row shows which page did
                // not answer.
                Assert.True(resposta.IsSuccessStatusCode, pagina);
                XNamespace wsdl = "http://schemas.xmlsoap.org/wsdl/";
                // Collects operation names from the whole document, so names repeated in portType
                // and binding are fine for the Contains check.
                var operacoes = XElement.Parse(resposta.Content.ReadAsStringAsync().Result)
                    .Descendants(wsdl + "operation").Select(o => (string)o.Attribute("name"));
                if (operacao != null)
                    Assert.Contains(operacao, operacoes);
            }
        }
    }
}
