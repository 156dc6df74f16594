/*
 * Tests the HTTP Proxy client against an in-process HttpListener on the loopback address.
 * ServidorTeste answers by path with a fixed JSON object, a 500 error, an echo of the request body
 * or an empty reply. It also records the q query value, the Token header, the body and the content
 * type of the latest request. The server is shared across the class through IClassFixture, and
 * each test reads the recorded fields right after its own call. The last test checks how Json
 * flattens a JSON document into property paths.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.ViewModels;
using Fenbetec.Util.Server;
using Xunit;

namespace Fenbetec.Util.Tests
{
    /// <summary>
    /// PascalCase property names make the default and camel-case serializations visibly different.
    /// </summary>
    public class Item
    {
        public string NomeItem { get; set; }
        public int Valor { get; set; }
    }

    /// <summary>An HttpListener on 127.0.0.1 that answers by path and keeps the last request.</summary>
    public sealed class ServidorTeste : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        public string Base { get; }
        /// <summary>
        /// Written by the background loop and read by the tests; they hold only the latest request.
        /// </summary>
        public string UltimaQuery, UltimoToken, UltimoCorpo, UltimoContentType;

        public ServidorTeste()
        {
            // Takes a port the OS reports free so the prefix does not collide with another
            // listener.
            Base = $"http://127.0.0.1:{PortaLivre()}/";
            _listener.Prefixes.Add(Base);
            _listener.Start();
            // The serving loop runs in the background, and the constructor returns once the
            // listener has started.
            Task.Run(Atender);
        }

        /// <summary>
        /// Binding port 0 makes the OS choose a free port. The listener is stopped at once, leaving
        /// the port unused; the closed-port test depends on that.
        /// </summary>
        public static int PortaLivre()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var porta = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return porta;
        }

        private async Task Atender()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                // Closing the listener in Dispose makes the pending GetContextAsync throw, which
                // ends the loop quietly.
                try { ctx = await _listener.GetContextAsync(); } catch (Exception) { return; }
                UltimaQuery = ctx.Request.QueryString["q"];
                UltimoToken = ctx.Request.Headers["Token"];
                UltimoContentType = ctx.Request.ContentType;
                // The body is read before answering so that /eco can send it back.
                UltimoCorpo = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                // Any other path, such as /vazio, gets 200 with an empty body.
                var (status, texto) = ctx.Request.Url.AbsolutePath == "/obj" ? (200, "{\"NomeItem\":\"x\",\"Valor\":3}")
                    : ctx.Request.Url.AbsolutePath == "/erro" ? (500, "falhou")
                    : ctx.Request.Url.AbsolutePath == "/eco" ? (200, UltimoCorpo)
                    : (200, "");
                ctx.Response.StatusCode = status;
                var bytes = Encoding.UTF8.GetBytes(texto);
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        public void Dispose() => _listener.Close();
    }

    public class ProxyTests : IClassFixture<ServidorTeste>
    {
        private readonly ServidorTeste _servidor;
        private readonly Proxy.Proxy _proxy = new Proxy.Proxy(new Json(), new Xml());

        public ProxyTests(ServidorTeste servidor)
        {
            _servidor = servidor;
            // Sets a static Parametro whose only given value is a 5-second TimeoutProxy, since
            // ParametrosAtuais is read as shared state.
            ServicoParametro.ParametrosAtuais = new Parametro { TimeoutProxy = 5000 };
        }

        [Fact]
        public void Get_com_query_e_headers_devolve_o_objeto_sem_erros()
        {
            // The q value holds a space and an ampersand; the server receives it intact only if
            // the proxy encodes it, since a raw ampersand would split the parameter.
            var item = _proxy.Get<Item>(_servidor.Base + "obj", TipoRequisicaoProxy.Json, TipoRetornoProxy.Json, out var erros,
                                        new NameValueCollection { { "Token", "abc" } }, new Dictionary<string, string> { { "q", "a b&c" } });

            Assert.Equal("x", item.NomeItem);
            Assert.Equal(3, item.Valor);
            Assert.Empty(erros);
            Assert.Equal("a b&c", _servidor.UltimaQuery);
            Assert.Equal("abc", _servidor.UltimoToken);
        }

        [Fact]
        public void Resposta_500_da_um_retorno_com_o_status_e_o_texto()
        {
            // A 500 reply gives a null result and one Retorno carrying the status code and the
            // response text.
            var item = _proxy.Get<Item>(_servidor.Base + "erro", TipoRequisicaoProxy.Json, TipoRetornoProxy.Json, out var erros);

            Assert.Null(item);
            var erro = Assert.Single(erros);
            Assert.Equal(HttpStatusCode.InternalServerError, erro.HttpStatusCode);
            Assert.Equal("falhou", erro.Mensagem);
        }

        [Fact]
        public void Porta_fechada_da_um_erro_sem_excecao()
        {
            // PortaLivre returns a port nothing listens on, so the connection fails; that must
            // come back as an error entry, not an exception.
            var item = _proxy.Get<Item>($"http://127.0.0.1:{ServidorTeste.PortaLivre()}/obj", TipoRequisicaoProxy.Json, TipoRetornoProxy.Json, out var erros);

            Assert.Null(item);
            Assert.Single(erros);
        }

        [Fact]
        public void Corpo_vazio_da_null_sem_erro()
        {
            // Unlike the 500 case, an empty 200 body gives null with no error.
            var item = _proxy.Post<Item>(_servidor.Base + "vazio", TipoRequisicaoProxy.Json, TipoRetornoProxy.Json, new Item(), out var erros);

            Assert.Null(item);
            Assert.Empty(erros);
        }

        [Fact]
        public void Put_envia_PascalCase_por_padrao_e_camelCase_com_CamelCase()
        {
            // The echo path returns the sent body, so the same JSON is both checked as sent and
            // parsed back into eco.
            var eco = _proxy.Put<Item>(_servidor.Base + "eco", TipoRequisicaoProxy.Json, TipoRetornoProxy.Json, new Item { NomeItem = "y" }, out var erros);
            Assert.Contains("\"NomeItem\":\"y\"", _servidor.UltimoCorpo);
            Assert.StartsWith("application/json", _servidor.UltimoContentType);
            Assert.Equal("y", eco.NomeItem);
            Assert.Empty(erros);

            // With CamelCase serialization, the property name is written as nomeItem.
            _proxy.Put<Item>(_servidor.Base + "eco", TipoRequisicaoProxy.Json, TipoRetornoProxy.Json, new Item { NomeItem = "y" }, out _,
                             tipoSerializacao: TipoSerializacao.CamelCase);
            Assert.Contains("\"nomeItem\":\"y\"", _servidor.UltimoCorpo);
        }

        [Fact]
        public void DescobrirSerializar_guarda_lista_de_valores_e_pula_nulos()
        {
            // Keys are PascalCase paths. Object array elements are keyed by their id value, so the
            // object with id 3 gives Itens[3]. The null element is skipped, and the number array
            // stays under the single key Ids.
            var campos = new Json().DescobrirSerializar("{\"ids\":[1,2],\"itens\":[null,{\"id\":3,\"nome\":\"a\"}],\"nome\":\"x\"}");

            Assert.Equal(new[] { "Ids", "Itens[3].Id", "Itens[3].Nome", "Nome" }, campos.Keys.OrderBy(k => k));
        }
    }
}
