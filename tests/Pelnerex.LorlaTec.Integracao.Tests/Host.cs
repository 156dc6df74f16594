using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using Xunit;

namespace Pelnerex.LorlaTec.Integracao.Tests
{
    /// <summary>The web host of ./run (--background, stopped with --stop), shared by the tests; one already running is used.</summary>
    public sealed class Host : IDisposable
    {
        public static readonly string Porta = Environment.GetEnvironmentVariable("PELNEREX_PORT") ?? "8080";
        public static readonly string Base = $"http://localhost:{Porta}";
        private readonly string raiz;
        private readonly bool iniciado;

        public Host()
        {
            raiz = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(raiz, "Pelnerex.sln")))
                raiz = Path.GetDirectoryName(raiz.TrimEnd('/'));
            if (Responde("WsTiss30201/tissVerificaElegibilidade.asmx")) return; // a host already started is used and left running
            iniciado = true;
            var saida = Run("--background");
            if (!saida.Contains("/WsTiss30201/"))
                throw new InvalidOperationException("./run did not serve the TISS apps:\n" + saida);
        }

        /// <summary>Whether the host answers the page's WSDL.</summary>
        public static bool Responde(string pagina)
        {
            using (var cliente = new HttpClient())
            {
                try { return cliente.GetAsync($"http://127.0.0.1:{Porta}/{pagina}?wsdl").Result.IsSuccessStatusCode; }
                catch (AggregateException) { return false; }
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

    [CollectionDefinition("host")]
    public class HostCollection : ICollectionFixture<Host>
    {
    }
}
