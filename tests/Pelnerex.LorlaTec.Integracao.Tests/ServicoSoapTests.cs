/*
 * Exercises ServicoSoap.SoapRequest against a one-shot HttpListener on a free loopback port. The
 * first test checks that the media type and SOAPAction header follow the envelope namespace: SOAP
 * 1.2 puts the action inside the Content-Type, while SOAP 1.1 sends text/xml with a separate
 * header. The second test checks that entities in response text stay text, while an escaped XML
 * message becomes real elements in ResponseContentBody.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Pelnerex.WebService.Dominio.ObjetosValor;
using Pelnerex.WebService.Dominio.Servicos;
using Xunit;

namespace Pelnerex.LorlaTec.Integracao.Tests
{
    /// <summary>039's ServicoSoap as 015 calls it (ContentType.TextXml): the envelope's SOAP version sets the media type.</summary>
    public class ServicoSoapTests
    {
        [Theory]
        [InlineData("http://www.w3.org/2003/05/soap-envelope", "application/soap+xml; charset=UTF-8; action=\"SolicitacaoPesquisa\"", null)]
        [InlineData("http://schemas.xmlsoap.org/soap/envelope/", "text/xml; charset=UTF-8", "SolicitacaoPesquisa")]
        public async Task SoapRequest_TipoDeMidiaSegueAVersaoDoEnvelope(string xmlnSoap, string contentType, string soapActionHeader)
        {
            // Binding to port 0 asks the OS for a free port, read back from LocalEndpoint. The
            // listener is then stopped so HttpListener can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var porta = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            using (var http = new HttpListener())
            {
                http.Prefixes.Add($"http://127.0.0.1:{porta}/");
                http.Start();
                // The server runs on another task because GetContext blocks until the request
                // arrives. It captures the content type, the SOAPAction header and the body, and
                // echoes the request's content type on the reply.
                var recebido = Task.Run(() =>
                {
                    var contexto = http.GetContext();
                    var pedido = (contexto.Request.ContentType, contexto.Request.Headers["SOAPAction"],
                        new StreamReader(contexto.Request.InputStream).ReadToEnd());
                    var resposta = Encoding.UTF8.GetBytes($"<soap:Envelope xmlns:soap=\"{xmlnSoap}\"><soap:Body><ok/></soap:Body></soap:Envelope>");
                    contexto.Response.ContentType = contexto.Request.ContentType;
                    contexto.Response.OutputStream.Write(resposta, 0, resposta.Length);
                    contexto.Response.Close();
                    return pedido;
                });
                var servico = new ServicoSoap();

                // Both cases pass ContentType.TextXml; only xmlnSoap differs in effect, so the
                // media type sent must come from the namespace.
                Assert.True(servico.SoapRequest($"http://127.0.0.1:{porta}/ws.asmx", null, "<pedido/>", ContentType.TextXml,
                    soapAction: "SolicitacaoPesquisa", xmlnSoap: xmlnSoap));

                var (tipo, acao, envelope) = await recebido;
                Assert.Equal(contentType, tipo);
                // With SOAP 1.2 the header is absent and the Headers indexer returns null,
                // matching the null in the first InlineData row.
                Assert.Equal(soapActionHeader, acao);
                Assert.Contains($"xmlns:soap=\"{xmlnSoap}\"", envelope);
                // ResponseContentBody holds the Body's child re-serialized, which writes the empty
                // element as <ok />.
                Assert.Equal("<ok />", servico.ResponseContentBody);
            }
        }

        [Fact]
        public async Task SoapRequest_EntidadesNoTextoDaResposta_ContinuamTexto_EAMensagemEscapadaViraXml()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var porta = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            using (var http = new HttpListener())
            {
                http.Prefixes.Add($"http://127.0.0.1:{porta}/");
                http.Start();
                var respondido = Task.Run(() =>
                {
                    var contexto = http.GetContext();
                    // nomeContratado carries an escaped ampersand and angle brackets that must
                    // stay characters, while retorno carries an escaped protocolo element.
                    var resposta = Encoding.UTF8.GetBytes("<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                        + "<respostaWS xmlns=\"urn:teste\"><nomeContratado>Clinica A &amp; B &lt;Centro&gt;</nomeContratado>"
                        + "<retorno>&lt;protocolo&gt;12&lt;/protocolo&gt;</retorno></respostaWS></soap:Body></soap:Envelope>");
                    contexto.Response.ContentType = "text/xml; charset=utf-8";
                    contexto.Response.OutputStream.Write(resposta, 0, resposta.Length);
                    contexto.Response.Close();
                });
                var servico = new ServicoSoap();

                Assert.True(servico.SoapRequest($"http://127.0.0.1:{porta}/ws.asmx", null, "<pedido/>", ContentType.TextXml,
                    xmlnSoap: "http://schemas.xmlsoap.org/soap/envelope/"));
                await respondido;

                XNamespace ns = "urn:teste";
                var corpo = XElement.Parse(servico.ResponseContentBody);
                // The ampersand and brackets come back as plain text.
                Assert.Equal("Clinica A & B <Centro>", corpo.Element(ns + "nomeContratado").Value);
                // protocolo is found as a child in urn:teste. The escaped message was therefore
                // parsed into XML that inherits the default namespace of its parent.
                Assert.Equal("12", corpo.Element(ns + "retorno").Element(ns + "protocolo").Value);
            }
        }
    }
}
