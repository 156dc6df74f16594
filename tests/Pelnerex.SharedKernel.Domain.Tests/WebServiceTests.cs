using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Pelnerex.SharedKernel.WebService.Services;
using Pelnerex.SharedKernel.WebService.ValueObjects;
using Xunit;

namespace Pelnerex.SharedKernel.Domain.Tests
{
    public class WebServiceTests
    {
        private const string Xml = "<NFe><infNFe Id=\"NFe1\"><valor>10</valor></infNFe></NFe>";

        private static X509Certificate2 NewCertificate()
        {
#if NETFRAMEWORK
            // Mono has no CertificateRequest: openssl makes the self-signed certificate and its PFX.
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            foreach (var args in new[]
            {
                "req -x509 -newkey rsa:2048 -nodes -keyout k.pem -out c.pem -subj /CN=Teste -days 2",
                "pkcs12 -export -inkey k.pem -in c.pem -out c.pfx -passout pass:x -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1"
            })
            {
                var openssl = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("openssl", args) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardError = true });
                openssl.StandardError.ReadToEnd();
                openssl.WaitForExit();
            }
            var pfx = File.ReadAllBytes(Path.Combine(dir, "c.pfx"));
            Directory.Delete(dir, true);
#else
            using var rsa = RSA.Create(2048);
            var request = new CertificateRequest("CN=Teste", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            using var cert = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
            var pfx = cert.Export(X509ContentType.Pfx, "x");
#endif
            return new X509Certificate2(pfx, "x", X509KeyStorageFlags.Exportable);
        }

        [Fact]
        public void Assinar_SignsTheTag_AndSignedXmlVerifies()
        {
            var cert = NewCertificate();
            var service = new ServiceAssinaturaDigital();

            Assert.True(service.Assinar(Xml, "infNFe", cert));

            var doc = new XmlDocument();
            doc.LoadXml(service.XmlStringAssinado);
            var signature = (XmlElement)doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0];
            var signedXml = new SignedXml(doc);
            signedXml.LoadXml(signature);
            Assert.True(signedXml.CheckSignature(cert, true));
        }

        [Fact]
        public void Assinar_TagAbsent_ReturnsFalseWithMessage()
        {
            var service = new ServiceAssinaturaDigital();

            Assert.False(service.Assinar(Xml, "infCte", NewCertificate()));
            Assert.Contains(service.Messages, m => m.Message == "A tag de assinatura infCte inexiste");
        }

        /// <summary>Answers one request with status and body, handing back the request body and SOAPAction.</summary>
        private static (string Url, Task<(string Body, string Action)> Request) Listen(int status, string reply)
        {
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            var port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();

            var url = $"http://127.0.0.1:{port}/ws/";
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();

            return (url, Task.Run(() =>
            {
                var context = listener.GetContext();
                string body;
                using (var reader = new StreamReader(context.Request.InputStream))
                    body = reader.ReadToEnd();
                var action = context.Request.Headers["SOAPAction"];

                var bytes = Encoding.UTF8.GetBytes(reply);
                context.Response.StatusCode = status;
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.KeepAlive = false;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
                listener.Stop();
                return (body, action);
            }));
        }

        [Fact]
        public async Task SoapRequest_SendsEnvelopeAndAction_AndResponseContentReadsReply()
        {
            var (url, request) = Listen(200,
                "<soap:Envelope xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\"><soap:Body>" +
                "<consultaResponse xmlns=\"urn:teste\"><retorno><codigo>100</codigo></retorno></consultaResponse></soap:Body></soap:Envelope>");
            var service = new ServiceSoap();

            Assert.True(service.SoapRequest(url, null, "<consulta xmlns=\"urn:teste\"><numero>7</numero></consulta>", ContentType.TextXml, soapAction: "urn:teste/consulta"), string.Join(";", service.Messages.Select(m => m.Message)));

            var (body, action) = await request;
            Assert.Equal("urn:teste/consulta", action);
            Assert.Contains("<soap:Body><consulta xmlns=\"urn:teste\"><numero>7</numero></consulta></soap:Body>", body);
            Assert.Equal("<codigo>100</codigo>", service.ResponseContent("retorno").Replace(" xmlns=\"urn:teste\"", ""));
        }

        [Fact]
        public async Task SoapRequest_EntitiesInReplyText_StayText_AndEscapedMessageBecomesXml()
        {
            var (url, request) = Listen(200,
                "<soap:Envelope xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\"><soap:Body><consultaResponse xmlns=\"urn:teste\">" +
                "<nome>Clinica A &amp; B &lt;Centro&gt;</nome><retorno>&lt;codigo&gt;100&lt;/codigo&gt;</retorno></consultaResponse></soap:Body></soap:Envelope>");
            var service = new ServiceSoap();

            Assert.True(service.SoapRequest(url, null, "<consulta xmlns=\"urn:teste\"/>", ContentType.TextXml), string.Join(";", service.Messages.Select(m => m.Message)));

            await request;
            XNamespace ns = "urn:teste";
            var body = XElement.Parse(service.ResponseContentBody);
            Assert.Equal("Clinica A & B <Centro>", body.Element(ns + "nome").Value);
            Assert.Equal("100", body.Element(ns + "retorno").Element(ns + "codigo").Value);
        }

        [Fact]
        public async Task SoapRequest_Http500_ReturnsFalseWithMessage()
        {
            var (url, request) = Listen(500, "falha no servidor");
            var service = new ServiceSoap();

            Assert.False(service.SoapRequest(url, "<h/>", "<b/>", ContentType.TextXml));

            await request;
            Assert.Contains(service.Messages, m => m.Message == "falha no servidor");
        }

        [Fact]
        public async Task ServiceProgress_Http500_ThrowsWithTheServerMessage()
        {
            var (url, request) = Listen(500, "falha no servidor");

            var erro = Assert.ThrowsAny<Exception>(() => ServiceProgress.SoapRequest(url, "VERIFICA_ELEGIBILIDADE", "<pedido/>"));

            await request;
            Assert.Equal("falha no servidor", erro.Message);
        }
    }
}
