// Shared by the test projects that go through ./run's host (each links this file). A host that already answers on
// PELNEREX_PORT (.ci/run starts one for all the tests) is used and left running; else ./run --background starts one
// (ports from PELNEREX_PORT and PELNEREX_FASTCGI_PORT) and ./run --stop stops it again.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;

namespace Pelnerex.Tests
{
    public abstract class HostRun : IDisposable
    {
        public static readonly string Porta = Environment.GetEnvironmentVariable("PELNEREX_PORT") ?? "8080";

        public static readonly string Raiz = Enumerable.Repeat(0, 8).Aggregate(AppDomain.CurrentDomain.BaseDirectory,
            (d, _) => File.Exists(Path.Combine(d, "Pelnerex.sln")) ? d : Path.GetDirectoryName(d.TrimEnd('/')));

        private readonly bool iniciado;

        /// <param name="apps">the apps (path names, e.g. "WsPtu90") that the tests need ./run to serve</param>
        protected HostRun(params string[] apps)
        {
            if (Ativo()) return;
            iniciado = true;
            var saida = Run("--background");
            if (apps.Any(app => !saida.Contains($"/{app}/")))
                throw new InvalidOperationException($"./run did not serve /{string.Join("/, /", apps)}/:\n{saida}");
        }

        /// <summary>Whether a host answers at all: any status but nginx's 502, given when no app server is behind it.</summary>
        private static bool Ativo() => Status("") is int status && status != 502;

        /// <summary>Whether the host serves the page (a success status).</summary>
        public static bool Responde(string pagina) => Status(pagina) is int status && status >= 200 && status < 300;

        private static int? Status(string pagina)
        {
            try
            {
                using (var resposta = (HttpWebResponse)WebRequest.Create($"http://127.0.0.1:{Porta}/{pagina}").GetResponse())
                    return (int)resposta.StatusCode;
            }
            catch (WebException e) when (e.Response is HttpWebResponse resposta)
            {
                using (resposta) return (int)resposta.StatusCode;
            }
            catch (WebException)
            {
                return null;
            }
        }

        private static string Run(string argumento)
        {
            var inicio = new ProcessStartInfo("bash", "./run " + argumento)
            {
                WorkingDirectory = Raiz, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true,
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
