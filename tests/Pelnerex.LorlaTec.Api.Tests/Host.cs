using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Xml.Linq;
using Fenbetec.Auth.Dominio.ViewModels;
using Fenbetec.Util.Server;
using Newtonsoft.Json.Linq;
using Npgsql;
using Pelnerex.Tests;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Pelnerex.LorlaTec.Api.Tests
{
    /// <summary>
    /// 012 at /LorlaTecApi/ on the web host of ./run, shared by the tests; its database is the one 012's Web.config names.
    /// </summary>
    public sealed class Host : HostRun
    {
        public const string AppToken = "fenbetec-app";

        public static readonly string Url = $"http://127.0.0.1:{Porta}/LorlaTecApi/";

        public Host() : base("LorlaTecApi", "Ias")
        {
        }

        /// <summary>The first value of a query on the database of 012's Web.config; values as @p0, @p1...</summary>
        public static object Sql(string sql, params object[] valores)
        {
            var web = XDocument.Load(Path.Combine(Raiz, "Pelnerex.LorlaTec.Api", "Web.config"));
            var conexao = web.Descendants("connectionStrings").Elements("add").Single(e => (string)e.Attribute("name") == "Repositorio");
            using (var con = new NpgsqlConnection((string)conexao.Attribute("connectionString")))
            using (var comando = new NpgsqlCommand(sql, con))
            {
                con.Open();
                for (var i = 0; i < valores.Length; i++)
                    comando.Parameters.AddWithValue("p" + i, valores[i]);
                return comando.ExecuteScalar();
            }
        }

        /// <summary>A token of the seeded user and profile for the contract, signed with 047's Jwt and the seeded ApiSecret.</summary>
        public static string Token(long contratoId = 1, long perfilId = 1, string secret = null)
        {
            secret = secret ?? (string)Sql("select apisecret from appdeploy where apptoken = @p0", AppToken);
            return new Jwt().Encode(new Token
            {
                AppDeployId = 1,
                ContratoId = contratoId,
                PerfilId = perfilId,
                UsuarioId = 1,
                UsuarioNome = "Ana Souza",
                Login = "ana@exemplo.com.br",
                Concessao = DateTime.Now,
                Contratos = new[] { contratoId },
            }, secret);
        }

        /// <summary>Sends the request with the token (when given) and AppToken; answers the status and the body text.</summary>
        public static (int Status, string Corpo) Envia(HttpMethod metodo, string caminho, string token = null, string json = null)
        {
            using (var cliente = new HttpClient { Timeout = TimeSpan.FromMinutes(3) })
            using (var pedido = new HttpRequestMessage(metodo, Url + caminho))
            {
                if (token != null) pedido.Headers.Add("Token", token);
                pedido.Headers.Add("AppToken", AppToken);
                if (json != null) pedido.Content = new StringContent(json, System.Text.Encoding.UTF8, "application/json");
                var resposta = cliente.SendAsync(pedido).Result;
                return ((int)resposta.StatusCode, resposta.Content.ReadAsStringAsync().Result);
            }
        }

        public static JToken Json(HttpMethod metodo, string caminho, string json = null)
        {
            var (status, corpo) = Envia(metodo, caminho, Token(), json);
            Assert.True(status == 200, status + " " + corpo);
            return JToken.Parse(corpo);
        }
    }

    [CollectionDefinition("host")]
    public class HostCollection : ICollectionFixture<Host>
    {
    }
}
