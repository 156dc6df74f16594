using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Xml.Linq;
using Pelnerex.Tests;

namespace Pelnerex.Dratarel.WebService.Nf.Tests
{
    /// <summary>The web host of ./run with 003 and the NF-e and NFS-e stand-ins, shared by the tests.</summary>
    public sealed class Host : HostRun
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        public Host() : base("WebService", "SefazNfe", "NfseMunicipal")
        {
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
