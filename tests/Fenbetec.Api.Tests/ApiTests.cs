/*
 * Tests of token reading, host-based access and the OData query helpers of the Web API layer.
 * ServicoAuthTests sets a TempoValidadeToken of 8 and starts the test kernel and ApiConfig in its
 * constructor, which xUnit runs before each test, so every test in that class sees those settings.
 * Its tests encode tokens with Jwt and read them back through ServicoAuth, or put a fake
 * connection address on the request. ODataTests needs no setup: it checks query-string parsing,
 * filter merging and the ParametroObrigatorio filter against hand-built requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.OData.Query;
using Fenbetec.Api;
using Fenbetec.Api.Auth;
using Fenbetec.Api.Filters;
using Fenbetec.Api.Tools;
using Fenbetec.Api.Util;
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Auth.Dominio.ObjetosValor;
using Fenbetec.Auth.Dominio.ViewModels;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Ioc;
using Fenbetec.Util.Server;
using Xunit;

namespace Fenbetec.Api.Tests
{
    public class ServicoAuthTests
    {
        public ServicoAuthTests()
        {
            // The parameters are set first so they are already in place when Kernel.StartTest and
            // ApiConfig.Start run.
            ServicoParametro.ParametrosAtuais = new Parametro { TempoValidadeToken = 8 };
            Kernel.StartTest();
            ApiConfig.Start();
        }

        [Fact]
        public void RecuperarToken_devolve_os_campos_do_token_assinado_com_o_secret()
        {
            // The assertions expect ContratoId, Login and Contratos back from the token, and the
            // encoded text itself in TokenString.
            var texto = new Jwt().Encode(new Token { ContratoId = 7, Login = "usuario", Concessao = DateTime.Now, Contratos = new long[] { 1, 2 } }, "segredo");

            var token = ServicoAuth.RecuperarToken(texto, "segredo");

            Assert.Equal(7, token.ContratoId);
            Assert.Equal("usuario", token.Login);
            Assert.Equal(new long[] { 1, 2 }, token.Contratos);
            Assert.Equal(texto, token.TokenString);
        }

        /// <summary>
        /// Two ways to get null: a token signed with "segredo" read with "outro-segredo" at 0 hours
        /// back, or the right secret on a token granted 9 hours ago, past the TempoValidadeToken of
        /// 8 from the constructor.
        /// </summary>
        [Theory]
        [InlineData("outro-segredo", 0)]
        [InlineData("segredo", 9)]
        public void RecuperarToken_da_null_com_outro_secret_ou_token_vencido(string secret, int horasAtras)
        {
            var texto = new Jwt().Encode(new Token { ContratoId = 7, Concessao = DateTime.Now.AddHours(-horasAtras) }, "segredo");

            Assert.Null(ServicoAuth.RecuperarToken(texto, secret));
        }

        [Fact]
        public void RecuperarToken_sem_header_Token_da_null()
        {
            // A request with no headers, so there is no Token header to read.
            var contexto = new HttpActionContext { ControllerContext = new HttpControllerContext { Request = new HttpRequestMessage() } };

            Assert.Null(ServicoAuth.RecuperarToken(contexto));
        }

        /// <summary>
        /// Only Request is overridden, and Pedido overrides only UserHostAddress: just enough to
        /// give the request a connection address.
        /// </summary>
        private class Conexao : HttpContextBase
        {
            private readonly HttpRequestBase _request;
            public Conexao(string endereco) { _request = new Pedido(endereco); }
            public override HttpRequestBase Request => _request;
        }

        private class Pedido : HttpRequestBase
        {
            private readonly string _endereco;
            public Pedido(string endereco) { _endereco = endereco; }
            public override string UserHostAddress => _endereco;
        }

        [Theory]
        [InlineData("127.0.0.1", true)]
        [InlineData("192.0.2.7", false)]
        public void HostsLiberados_vale_pelo_endereco_da_conexao_e_nao_pelo_header_Host(string endereco, bool liberado)
        {
            // The list holds the loopback address and also the host name of the request URL, so
            // the Host header matches in both cases and only the connection address differs.
            ServicoParametro.ParametrosAtuais.AtualizaChaveValor("HostsLiberados", "127.0.0.1, servidor-interno");
            var request = new HttpRequestMessage(HttpMethod.Get, "http://servidor-interno/api/x");
            request.SetConfiguration(new HttpConfiguration());
            // MS_HttpContext is the property key where Web API on System.Web keeps the
            // HttpContextBase, so the request reports the fake Conexao as its connection.
            request.Properties["MS_HttpContext"] = new Conexao(endereco);
            var contexto = new HttpActionContext { ControllerContext = new HttpControllerContext { Request = request } };

            var token = ServicoAuth.RecuperarToken(request);
            new AutorizacaoHost().OnActionExecuting(contexto);

            // When allowed, the token's Login is expected to be the connection address; when
            // refused, no token comes back and the filter sets a response.
            Assert.Equal(liberado ? endereco : null, token?.Login);
            Assert.Equal(liberado, contexto.Response == null);
        }
    }

    public class ODataTests
    {
        [Fact]
        public void RetonaQueryStringParts_guarda_so_as_opcoes_do_OData_na_ordem()
        {
            var request = new HttpRequestMessage(HttpMethod.Get,
                "http://127.0.0.1/api/Contrato/GetOData?$filter=id%20eq%201&outro=x&$orderby=nome%20desc&$top=10&$skip=5&$inlinecount=allpages");

            // "outro" is not an OData option and is expected to be dropped; the others keep their
            // order and come back URL-decoded, e.g. id%20eq%201 as "id eq 1".
            var partes = ODataParse.RetonaQueryStringParts(new ODataQueryOptions<Contrato>(request));

            Assert.Equal(new[] { "$filter", "$orderby", "$top", "$skip", "$inlinecount" }, partes.Select(p => p.Key));
            Assert.Equal("id eq 1", partes[0].Value);
            Assert.Equal("allpages", partes[4].Value);
        }

        [Fact]
        public void AddOrAppendFilter_com_ids_junta_com_or()
        {
            var parametros = new Dictionary<string, string>().AddOrAppendFilter("id", new long[] { 1, 2 });

            Assert.Equal("(id eq 1) or (id eq 2)", parametros["$filter"]);
        }

        [Fact]
        public void AddOrAppendFilter_com_ids_agrupa_o_filtro_existente()
        {
            // The existing filter contains an or, so it must be wrapped in parentheses before the
            // and; without them the and would bind to "x eq 1" alone.
            var parametros = new Dictionary<string, string> { { "$filter", "ativo eq true or x eq 1" } }.AddOrAppendFilter("id", new long[] { 1, 2 });

            Assert.Equal("(ativo eq true or x eq 1) and ((id eq 1) or (id eq 2))", parametros["$filter"]);
        }

        /// <summary>
        /// With Campo "campo" and Valor "5", "eq 50" is refused because 50 is not 5, while ge,
        /// startswith and substringof on 5 are accepted; a null Response means the filter let the
        /// request through.
        /// </summary>
        [Theory]
        [InlineData(TipoComparacaoOData.Igual, "campo eq 50", false)]
        [InlineData(TipoComparacaoOData.MaiorQueOuIgual, "campo ge 5", true)]
        [InlineData(TipoComparacaoOData.ComecaCom, "startswith(campo, '5')", true)]
        [InlineData(TipoComparacaoOData.Contem, "substringof('5',campo)", true)]
        public void ParametroObrigatorio_Unico_aceita_so_a_condicao_pedida(TipoComparacaoOData tipo, string filtro, bool aceita)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1/api/x?$filter=" + Uri.EscapeDataString(filtro));
            request.SetConfiguration(new HttpConfiguration());
            var contexto = new HttpActionContext { ControllerContext = new HttpControllerContext { Request = request } };

            new ParametroObrigatorio { Campo = "campo", Valor = "5", TipoComparacaoOData = tipo, TipoParametroOptions = TipoParametroOptions.Unico }.OnActionExecuting(contexto);

            Assert.Equal(aceita, contexto.Response == null);
        }
    }
}
