using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Xml.Linq;

namespace Pelnerex.Dratarel.WebService.Nf.Tests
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
            if (!saida.Contains("/WebService/") || !saida.Contains("/SefazNfe/") || !saida.Contains("/NfseMunicipal/"))
                throw new InvalidOperationException("./run did not serve 003 and the NF stand-ins:\n" + saida);
        }

        private static bool Responde()
        {
            using (var cliente = new HttpClient())
            {
                try { return cliente.GetAsync($"http://127.0.0.1:{Porta}/WebService/WebServiceNfse.asmx?wsdl").Result.IsSuccessStatusCode; }
                catch (AggregateException) { return false; }
            }
        }

        /// <summary>
        /// Calls a method of 003's page (SOAP 1.1) with the parameters in order; returns the text of its result, or
        /// throws with the fault's text when the host answers a SOAP fault.
        /// </summary>
        public static string Chamar(string pagina, string ns, string metodo, params (string Nome, object Valor)[] parametros)
        {
            XNamespace n = ns;
            var corpo = new XElement(n + metodo, parametros.Select(p => new XElement(n + p.Nome, p.Valor)));
            var envelope = new XElement(Soap + "Envelope", new XElement(Soap + "Body", corpo)).ToString(SaveOptions.DisableFormatting);
            using (var cliente = new HttpClient())
            {
                var conteudo = new StringContent(envelope, Encoding.UTF8, "text/xml");
                conteudo.Headers.Add("SOAPAction", "\"" + ns + "/" + metodo + "\"");
                var resposta = cliente.PostAsync($"http://127.0.0.1:{Porta}/WebService/{pagina}", conteudo).Result;
                var body = XElement.Parse(resposta.Content.ReadAsStringAsync().Result).Element(Soap + "Body");
                var falha = body.Element(Soap + "Fault");
                if (falha != null)
                    throw new SoapFalha(falha.Element("faultstring")?.Value);
                return body.Descendants(n + (metodo + "Result")).Single().Value;
            }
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

    [Xunit.CollectionDefinition("host")]
    public class HostCollection : Xunit.ICollectionFixture<Host>
    {
    }

    public class SoapFalha : Exception
    {
        public SoapFalha(string mensagem) : base(mensagem) { }
    }
}
