/*
 * Starts the host with the six TISS apps and ProgressBackOffice; the tests share it through the
 * host collection. Postar sends a SOAP envelope and returns the single element of the Body,
 * including a Fault sent with an error status. Pedido builds a TISS request from a fixed header
 * and a body file read from Pedidos beside the test binaries.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Pelnerex.Tests;
using Xunit;

namespace Pelnerex.Dratarel.WsTiss.Tests
{
    /// <summary>The web host of ./run with the TISS apps 006-011, the back office and its folder watcher, shared by the tests.</summary>
    public sealed class Host : HostRun
    {
        public static readonly XNamespace Tiss = "http://www.ans.gov.br/padroes/tiss/schemas";
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        public Host() : base("WsTiss30201", "WsTiss30301", "WsTiss30302", "WsTiss30303", "WsTiss30500", "WsTiss40001", "ProgressBackOffice")
        {
        }

        /// <summary>Posts the element as a SOAP request; returns the reply element of the Body (or its Fault).</summary>
        public static XElement Postar(string caminho, string elemento)
        {
            using (var cliente = new WebClient())
            {
                cliente.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                cliente.Headers["SOAPAction"] = "\"\"";
                string resposta;
                try
                {
                    resposta = cliente.UploadString($"http://127.0.0.1:{Porta}/{caminho}",
                        $"<soap:Envelope xmlns:soap=\"{Soap}\"><soap:Body>{elemento}</soap:Body></soap:Envelope>");
                }
                catch (WebException ex) when (ex.Response != null)
                {
                    resposta = new StreamReader(ex.Response.GetResponseStream()).ReadToEnd();
                }
                // Single requires exactly one element in the Body.
                return XElement.Parse(resposta).Element(Soap + "Body").Elements().Single();
            }
        }

        /// <summary>A TISS request: cabecalho (prestador P1 to operadora 123456) and the body in Pedidos/.</summary>
        public static string Pedido(string raiz, string tipo, string padrao, string operacao, string sequencial = "77")
        {
            // Looks first for a file named for the operation and standard, such as
            // tissCancelaGuia.3.03.01.xml, and otherwise for tissCancelaGuia.xml in the same
            // folder. ReadAllText throws if neither exists.
            var arquivo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pedidos", operacao + "." + padrao + ".xml");
            var corpo = File.ReadAllText(File.Exists(arquivo) ? arquivo : Path.Combine(Path.GetDirectoryName(arquivo), operacao + ".xml"));
            // Standard 3.02.01 names the version element versaoPadrao and the others Padrao; the
            // tests find either by the suffix adrao.
            var versao = padrao == "3.02.01" ? "versaoPadrao" : "Padrao";
            // The trimmed body follows the header inside the root, so both inherit the Tiss
            // default namespace. The hash element is always 0.
            return $"<{raiz} xmlns=\"{Tiss}\"><cabecalho><identificacaoTransacao><tipoTransacao>{tipo}</tipoTransacao>"
                 + $"<sequencialTransacao>{sequencial}</sequencialTransacao><dataRegistroTransacao>2024-01-02</dataRegistroTransacao>"
                 + "<horaRegistroTransacao>10:00:00</horaRegistroTransacao></identificacaoTransacao><origem><identificacaoPrestador>"
                 + "<codigoPrestadorNaOperadora>P1</codigoPrestadorNaOperadora></identificacaoPrestador></origem><destino>"
                 + $"<registroANS>123456</registroANS></destino><{versao}>{padrao}</{versao}></cabecalho>{corpo.Trim()}<hash>0</hash></{raiz}>";
        }
    }

    [CollectionDefinition("host")]
    public class HostCollection : ICollectionFixture<Host>
    {
    }
}
