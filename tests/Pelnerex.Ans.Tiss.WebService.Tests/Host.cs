using System;
using System.Diagnostics;
using System.IO;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500;

namespace Pelnerex.Ans.Tiss.WebService.Tests
{
    // Uses the host that already answers (.ci/run starts one for all the tests); else starts it with the project's
    // start script (./run --background, ports from PELNEREX_PORT and PELNEREX_FASTCGI_PORT) and stops it with ./run --stop.
    public sealed class Host : IDisposable
    {
        public static readonly string Raiz = AcharRaiz(AppDomain.CurrentDomain.BaseDirectory);

        private readonly bool iniciou;

        public Host()
        {
            if (Responde())
            {
                return;
            }
            iniciou = true;
            if (Executar("--background") != 0)
            {
                throw new InvalidOperationException("./run --background failed; see .run/test-host.log");
            }
        }

        public void Dispose()
        {
            if (iniciou)
            {
                Executar("--stop");
            }
        }

        private static bool Responde()
        {
            try
            {
                using (var cliente = new System.Net.WebClient())
                {
                    cliente.DownloadString($"http://127.0.0.1:{Environment.GetEnvironmentVariable("PELNEREX_PORT") ?? "8080"}/");
                }
                return true;
            }
            catch (System.Net.WebException e)
            {
                return e.Response is System.Net.HttpWebResponse r && (int)r.StatusCode != 502;
            }
        }

        private static int Executar(string argumento)
        {
            var processo = Process.Start(new ProcessStartInfo("bash", $"-c \"mkdir -p .run && ./run {argumento} >> .run/test-host.log 2>&1\"")
            {
                WorkingDirectory = Raiz, UseShellExecute = false
            });
            processo.WaitForExit();
            return processo.ExitCode;
        }

        private static string AcharRaiz(string pasta) =>
            File.Exists(Path.Combine(pasta, "run")) ? pasta : AcharRaiz(Path.GetDirectoryName(pasta.TrimEnd('/')));
    }

    // SOAP client of 019's three pages on the host.
    [System.Web.Services.WebServiceBinding(Namespace = Ns)]
    public class ClienteTiss : SoapHttpClientProtocol
    {
        private const string Ns = "http://www.ans.gov.br/padroes/tiss/schemas";

        public ClienteTiss(string pagina)
        {
            Url = $"http://127.0.0.1:{Environment.GetEnvironmentVariable("PELNEREX_PORT") ?? "8080"}/AnsTissWebService30500/{pagina}.asmx";
        }

        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("reciboCancelaGuiaWS", Namespace = Ns)]
        public reciboCancelaGuiaWS Cancela([XmlElement(Namespace = Ns)] cancelaGuiaWS cancelaGuiaWS) =>
            (reciboCancelaGuiaWS)Invoke(nameof(Cancela), new object[] { cancelaGuiaWS })[0];

        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("protocoloRecebimentoWS", Namespace = Ns)]
        public protocoloRecebimentoWS Lote([XmlElement(Namespace = Ns)] loteGuiasWS loteGuiasWS) =>
            (protocoloRecebimentoWS)Invoke(nameof(Lote), new object[] { loteGuiasWS })[0];

        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("autorizacaoProcedimentoWS", Namespace = Ns)]
        public autorizacaoProcedimentoWS Solicita([XmlElement(Namespace = Ns)] solicitacaoProcedimentoWS solicitacaoProcedimentoWS) =>
            (autorizacaoProcedimentoWS)Invoke(nameof(Solicita), new object[] { solicitacaoProcedimentoWS })[0];
    }
}
