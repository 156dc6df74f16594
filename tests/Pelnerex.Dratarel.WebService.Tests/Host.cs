using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Xml.Linq;
using Xunit;

namespace Pelnerex.Dratarel.WebService.Tests
{
    /// <summary>The web host of ./run (--background, stopped with --stop), shared by the tests; one already running is used.</summary>
    public sealed class Host : IDisposable
    {
        public static readonly string Porta = Environment.GetEnvironmentVariable("PELNEREX_PORT") ?? "8080";
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private readonly string raiz;
        private readonly bool iniciado;

        public Host()
        {
            raiz = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(raiz, "Pelnerex.sln")))
                raiz = Path.GetDirectoryName(raiz.TrimEnd('/'));
            if (Responde()) return; // a host already started (./run --background) is used and left running
            iniciado = true;
            var saida = Run("--background");
            if (!saida.Contains("/WebService/") || !saida.Contains("/PtuWsd/") || !saida.Contains("/CadBenef/"))
                throw new InvalidOperationException("./run did not serve 003 and its stand-ins:\n" + saida);
        }

        private static bool Responde()
        {
            using (var cliente = new HttpClient())
            {
                try { return cliente.GetAsync($"http://127.0.0.1:{Porta}/WebService/WebServicePtu.asmx?wsdl").Result.IsSuccessStatusCode; }
                catch (AggregateException) { return false; }
            }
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

        private string Run(string argumento)
        {
            var inicio = new ProcessStartInfo("bash", "./run " + argumento)
            {
                WorkingDirectory = raiz, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true,
            };
            using (var processo = Process.Start(inicio))
            {
                var erro = processo.StandardError.ReadToEndAsync();
                var saida = processo.StandardOutput.ReadToEnd();
                processo.WaitForExit();
                return saida + erro.Result;
            }
        }

        public void Dispose()
        {
            if (iniciado) Run("--stop");
        }
    }

    [CollectionDefinition("host")]
    public class HostCollection : ICollectionFixture<Host>
    {
    }
}
