/*
 * Calls the LorlaTecApi web app through the shared host collection with signed tokens and checks
 * its JSON answers, status codes and database rows. Host.Json sends with a fresh default token and
 * asserts 200 before parsing. Host.Envia returns the status and body for the tests that expect a
 * refusal. Tests that create users or favourites delete them in finally blocks. The assembly
 * disables test parallelism, so these tests never touch the shared rows at the same time.
 */
using System;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Pelnerex.LorlaTec.Api.Tests
{
    [Collection("host")]
    public class ApiTests
    {
        [Fact]
        public void Start_registra_o_app_no_IAS_e_salva_o_Parametro_sem_renovar_secret_nem_descobrir_permissoes()
        {
            // 012 answers only once Startup ran to its end: RegistrarApp threw otherwise
            Assert.Equal(200, Host.Envia(HttpMethod.Get, "api/UsuarioPerfil/1", Host.Token()).Status);

            // The Parametro row for the app token must have both flags cleared and a last change
            // later than its creation.
            Assert.Equal(false, Host.Sql("select deveatualizarsecret from parametro where apptoken = @p0", Host.AppToken));
            Assert.Equal(false, Host.Sql("select devedescobrirpermissoes from parametro where apptoken = @p0", Host.AppToken));
            Assert.Equal(true, Host.Sql("select ultimaalteracao > criadoem from parametro where apptoken = @p0", Host.AppToken));
        }

        [Fact]
        public void Get_por_id_local_devolve_a_linha_em_camelCase()
        {
            // Json uses the default token (contract 1, profile 1); the row comes back in camelCase
            // with the related user and profile nested.
            var usuarioPerfil = Host.Json(HttpMethod.Get, "api/UsuarioPerfil/1");

            Assert.Equal(1, (long)usuarioPerfil["id"]);
            Assert.Equal("Ana Souza", (string)usuarioPerfil["usuario"]["nome"]);
            Assert.Equal("Administrador", (string)usuarioPerfil["perfil"]["nome"]);
        }

        [Fact]
        public void GetOData_local_devolve_results_e_count()
        {
            // With $filter on id 1 and $inlinecount=allpages, the answer's d object holds __count
            // and results, and exactly one row matches.
            var resultado = Host.Json(HttpMethod.Get, "api/UsuarioPerfil/GetOData?$filter=id%20eq%201&$inlinecount=allpages");

            Assert.Equal(1, (long)resultado["d"]["__count"]);
            Assert.Equal(1, (long)resultado["d"]["results"][0]["id"]);
        }

        [Fact]
        public void New_devolve_os_valores_padrao()
        {
            // A new, unsaved Contrato has id 0.
            var contrato = Host.Json(HttpMethod.Post, "api/Contrato/New");

            Assert.Equal(0, (long)contrato["id"]);
        }

        [Fact]
        public void GetValueMapper_devolve_a_posicao_do_valor()
        {
            // Value 1 in id order is at position 0, the first place.
            var posicao = Host.Json(HttpMethod.Get, "api/UsuarioPerfil/GetValueMapper?value=1&order=id");

            Assert.Equal(0, (long)posicao);
        }

        [Fact]
        public void Refresh_responde_sucesso()
        {
            var resultado = Host.Json(HttpMethod.Post, "api/Refresh");

            Assert.True((bool)resultado["success"]);
        }

        [Fact]
        public void Perfil_por_id_vem_do_IAS()
        {
            // Profile 2 comes from the IAS service with its contract nested.
            var perfil = Host.Json(HttpMethod.Get, "api/Perfil/2");

            Assert.Equal("Leitor", (string)perfil["nome"]);
            Assert.Equal(2, (long)perfil["contrato"]["id"]);
        }

        [Fact]
        public void AuthOld_GetUsuario_vem_do_IAS()
        {
            var usuario = Host.Json(HttpMethod.Get, "api/AuthOld/GetUsuario?id=2");

            Assert.Equal("Bruno Lima", (string)usuario["Nome"]);
        }

        [Fact]
        public void Patch_de_um_campo_no_IAS_muda_so_esse_campo()
        {
            // Creates a user and keeps its id; the finally block deletes it even when an assert
            // fails.
            var id = (long)Host.Json(HttpMethod.Post, "api/Usuario",
                "{\"Nome\": \"Carla Dias\", \"Login\": \"carla@exemplo.com.br\", \"CelularNumero\": \"11912345678\"}")["id"];
            try
            {
                // The PATCH body carries only Id and Nome, and the reads below check that login
                // and phone number keep their values.
                Host.Json(new HttpMethod("PATCH"), "api/Usuario", "{\"Id\": " + id + ", \"Nome\": \"Carla Dias Neto\"}");

                var usuario = Host.Json(HttpMethod.Get, "api/Usuario/" + id);
                Assert.Equal("Carla Dias Neto", (string)usuario["nome"]);
                Assert.Equal("carla@exemplo.com.br", (string)usuario["login"]);
                Assert.Equal("11912345678", (string)usuario["celularNumero"]);
            }
            finally
            {
                Host.Json(HttpMethod.Delete, "api/Usuario/" + id);
            }
        }

        [Fact]
        public void Favoritos_listados_sao_os_do_usuario_do_token()
        {
            // Two favourites on app deploy 1: one for user 1, the token's user, and one for user
            // 2.
            var deAna = (long)Host.Json(HttpMethod.Post, "api/Favorito",
                "{\"AppDeploy\": {\"Id\": 1}, \"Usuario\": {\"Id\": 1}, \"Estado\": \"{}\", \"Padrao\": false}")["id"];
            var deBruno = (long)Host.Json(HttpMethod.Post, "api/Favorito",
                "{\"AppDeploy\": {\"Id\": 1}, \"Usuario\": {\"Id\": 2}, \"Estado\": \"{}\", \"Padrao\": false}")["id"];
            try
            {
                // The list must hold favourite 1 and the one just made for user 1, but not user
                // 2's.
                var ids = ((JArray)Host.Json(HttpMethod.Get, "api/Favorito")).Select(f => (long)f["id"]).ToList();

                Assert.Contains(1L, ids);
                Assert.Contains(deAna, ids);
                Assert.DoesNotContain(deBruno, ids);
            }
            finally
            {
                Host.Json(HttpMethod.Delete, "api/Favorito/" + deAna);
                Host.Json(HttpMethod.Delete, "api/Favorito/" + deBruno);
            }
        }

        [Theory]
        [InlineData("api/Perfil/99", "Perfil 99")]
        [InlineData("api/AuthOld/GetUsuario?id=99", "Usuario 99")]
        public void Id_que_o_IAS_nao_tem_da_400_com_os_erros(string caminho, string mensagem)
        {
            // Id 99 is one the IAS service lacks; the answer is 400 with an array of errors whose
            // first mensagem names the item.
            var (status, corpo) = Host.Envia(HttpMethod.Get, caminho, Host.Token());

            Assert.Equal(400, status);
            Assert.Contains(mensagem, (string)JArray.Parse(corpo)[0]["mensagem"]);
        }

        [Fact]
        public void Options_responde_200_sem_conteudo()
        {
            // Options answers 200 with a JSON null body.
            var (status, corpo) = Host.Envia(HttpMethod.Options, "api/Contrato/Options");

            Assert.Equal(200, status);
            Assert.Equal(JTokenType.Null, JToken.Parse(corpo).Type);
        }

        /// <summary>
        /// No token and a token signed with another secret must give 401; a token for contract 2
        /// with profile 2 must give 403.
        /// </summary>
        public static TheoryData<string, string, int> Negados => new TheoryData<string, string, int>
        {
            { "sem token", null, 401 },
            { "assinado com outro secret", Host.Token(secret: "outro-secret-qualquer"), 401 },
            { "contrato com periodo encerrado", Host.Token(contratoId: 2, perfilId: 2), 403 },
        };

        [Theory]
        [MemberData(nameof(Negados))]
        public void Token_ausente_invalido_ou_de_contrato_vencido_e_negado(string caso, string token, int esperado)
        {
            // The case name is shown when the status differs.
            Assert.True(Host.Envia(HttpMethod.Get, "api/UsuarioPerfil/1", token).Status == esperado, caso);
        }

        [Fact]
        public void Acao_que_o_IAS_recusa_da_403()
        {
            // stubs/Ias/Ias.json refuses PerfilController New
            Assert.Equal(403, Host.Envia(HttpMethod.Post, "api/Perfil/New", Host.Token()).Status);
            // Contrato New with the same kind of token still answers 200, so the 403 above comes
            // from the refused action and not from the token.
            Assert.Equal(200, Host.Envia(HttpMethod.Post, "api/Contrato/New", Host.Token()).Status);
        }
    }
}
