using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Xml.Linq;
using Pelnerex.Tests;
using Xunit;

namespace Pelnerex.Dratarel.WebService.Tests
{
    /// <summary>The web host of ./run with 003 and the stand-ins of its outside servers, shared by the tests.</summary>
    public sealed class Host : HostRun
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        public Host() : base("WebService", "ProgressBackOffice", "PtuWsd", "PtuBatch", "SisPac", "CadBenef")
        {
        }

        /// <summary>Posts the element as a SOAP 1.1 request to /WebService/&lt;pagina&gt;.asmx; returns the Body's element.</summary>
        public static XElement Postar(string pagina, string acao, string elemento)
        {
            var envelope = $"<soap:Envelope xmlns:soap=\"{Soap}\"><soap:Body>{elemento}</soap:Body></soap:Envelope>";
            using (var cliente = new HttpClient())
            {
                var conteudo = new StringContent(envelope, Encoding.UTF8, "text/xml");
                conteudo.Headers.Add("SOAPAction", $"\"{acao}\"");
                var resposta = cliente.PostAsync($"http://127.0.0.1:{Porta}/WebService/{pagina}.asmx", conteudo).Result;
                return XElement.Parse(resposta.Content.ReadAsStringAsync().Result).Element(Soap + "Body").Elements().Single();
            }
        }

        /// <summary>Calls a method of 003 that takes and answers text (WebServicePtu, Service1); returns the text it answers.</summary>
        public static string Chamar(string pagina, string ns, string metodo, params (string Nome, object Valor)[] parametros)
        {
            XNamespace n = ns;
            var pedido = new XElement(n + metodo, parametros.Select(p => new XElement(n + p.Nome, p.Valor)));
            var resposta = Postar(pagina, ns + "/" + metodo, pedido.ToString());
            Assert.Equal(metodo + "Response", resposta.Name.LocalName);
            return resposta.Value;
        }
    }

    [CollectionDefinition("host")]
    public class HostCollection : ICollectionFixture<Host>
    {
    }
}
