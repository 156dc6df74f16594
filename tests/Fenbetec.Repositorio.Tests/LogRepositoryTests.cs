/*
 * Checks that LogRepository.Consultar sends a search body whose string value keeps its apostrophe.
 * An HttpListener on a free loopback port answers like an Elasticsearch node: a GET gets a version
 * document with the X-elastic-product header, and a POST gets an empty hit list with took 1 and
 * has its body kept in corpo.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Log;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fenbetec.Repositorio.Tests
{
    public class LogRepositoryTests
    {
        [Fact]
        public void ConsultarKeepsAnApostropheInsideASearchValue()
        {
            // Port 0 lets the system pick a free port; the listener is stopped at once so
            // HttpListener can take that port.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var host = $"http://127.0.0.1:{((IPEndPoint)socket.LocalEndpoint).Port}/";
            socket.Stop();

            string corpo = null;
            using (var servidor = new HttpListener())
            {
                servidor.Prefixes.Add(host);
                servidor.Start();
                Task.Run(() =>
                {
                    while (servidor.IsListening)
                    {
                        HttpListenerContext ctx;
                        // GetContext throws once the using block stops the listener, which ends
                        // the loop.
                        try { ctx = servidor.GetContext(); } catch (HttpListenerException) { return; }
                        if (ctx.Request.HttpMethod == "POST")
                            corpo = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                        var texto = ctx.Request.HttpMethod == "POST"
                            ? "{\"took\":1,\"timed_out\":false,\"hits\":{\"total\":0,\"hits\":[]}}"
                            : "{\"version\":{\"number\":\"7.17.0\",\"build_flavor\":\"default\"},\"tagline\":\"You Know, for Search\"}";
                        ctx.Response.ContentType = "application/json";
                        ctx.Response.Headers.Add("X-elastic-product", "Elasticsearch");
                        var bytes = Encoding.UTF8.GetBytes(texto);
                        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        ctx.Response.Close();
                    }
                });

                // The query uses single quotes for JSON names and double quotes around a value
                // holding an apostrophe.
                var resultado = new LogRepository<LogEntidade>().Consultar(host, "log", "{'query':{'match':{'Nome':\"Ana D'Ávila\"}}}");

                Assert.Equal(1, resultado.Took);
            }

            Assert.Equal("Ana D'Ávila", (string)JObject.Parse(corpo)["query"]["match"]["Nome"]);
        }
    }
}
