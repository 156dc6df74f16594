/*
 * Starts the host with WsPtu90 and WsPtu91 for the tests. Post wraps a body in a SOAP envelope,
 * posts it to /app/asmx.asmx and returns both the response and its body text, so callers can check
 * the status code as well as the content.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Pelnerex.Tests;

namespace Pelnerex.Dratarel.WsPtu.Tests
{
    /// <summary>The web host of ./run with 004 and 005, shared by the tests.</summary>
    public sealed class Host : HostRun
    {
        public Host() : base("WsPtu90", "WsPtu91")
        {
        }

        public static async Task<(HttpResponseMessage resposta, string texto)> Post(string app, string asmx, string corpo)
        {
            var envelope = "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" + corpo + "</soap:Body></soap:Envelope>";
            using (var cliente = new HttpClient())
            {
                var conteudo = new StringContent(envelope, Encoding.UTF8, "text/xml");
                // SOAPAction is sent as a quoted empty string for every call, whichever page is
                // targeted.
                conteudo.Headers.Add("SOAPAction", "\"\"");
                var resposta = await cliente.PostAsync($"http://127.0.0.1:{Porta}/{app}/{asmx}.asmx", conteudo);
                // The body is read even on an error status; PostAsync does not throw on one.
                return (resposta, await resposta.Content.ReadAsStringAsync());
            }
        }
    }
}
