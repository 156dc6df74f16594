using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Pelnerex.Dratarel.WsPtu.Tests
{
    /// <summary>The web host of ./run (--background, stopped with --stop), shared by the tests; one already running is used.</summary>
    public sealed class Host : IDisposable
    {
        public static readonly string Porta = Environment.GetEnvironmentVariable("PELNEREX_PORT") ?? "8080";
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
            if (!saida.Contains("/WsPtu90/") || !saida.Contains("/WsPtu91/"))
                throw new InvalidOperationException("./run did not serve 004 and 005:\n" + saida);
        }

        private static bool Responde()
        {
            using (var cliente = new HttpClient())
            {
                try { return cliente.GetAsync($"http://127.0.0.1:{Porta}/WsPtu91/StatusTransacao.asmx?wsdl").Result.IsSuccessStatusCode; }
                catch (AggregateException) { return false; }
            }
        }

        public static async Task<(HttpResponseMessage resposta, string texto)> Post(string app, string asmx, string corpo)
        {
            var envelope = "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" + corpo + "</soap:Body></soap:Envelope>";
            using (var cliente = new HttpClient())
            {
                var conteudo = new StringContent(envelope, Encoding.UTF8, "text/xml");
                conteudo.Headers.Add("SOAPAction", "\"\"");
                var resposta = await cliente.PostAsync($"http://127.0.0.1:{Porta}/{app}/{asmx}.asmx", conteudo);
                return (resposta, await resposta.Content.ReadAsStringAsync());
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
}
