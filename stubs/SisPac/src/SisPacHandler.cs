// Stand-in for the SisPac package server, not the real one. POST /SisPac/auth with JSON {grant_type "password",
// username, password} (the user of its Web.config) answers access_token, token_type,
// expires_in and a Set-Cookie SISPACSESSION; a wrong user gets 401 {"error"}. POST /SisPac/pacotes/consulta with
// that bearer token and cookie and the JSON filters (cd_uni_ori, cd_pacote, cd_item, tp_tabela, tp_acomodacao,
// st_pacote, cd_espec, tp_pacote, tp_internacao, cd_prest, cd_cpf_cnpj; offset, limit 20) answers {total, rows,
// status, offset, limit} with the packages of Pacotes.csv that match every filter given; without a valid token and
// cookie, 401.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SisPac
{
    public class SisPacHandler : IHttpHandler
    {
        private const string Cookie = "SISPACSESSION";
        private static readonly ConcurrentDictionary<string, string> Sessoes = new ConcurrentDictionary<string, string>();

        public bool IsReusable => true;

        public void ProcessRequest(HttpContext context)
        {
            var caminho = context.Request.Path.TrimEnd('/');
            JObject pedido;
            using (var leitor = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                var texto = leitor.ReadToEnd();
                pedido = string.IsNullOrWhiteSpace(texto) ? new JObject() : JObject.Parse(texto);
            }

            if (context.Request.HttpMethod == "POST" && caminho.EndsWith("/auth", StringComparison.Ordinal))
                Autenticar(context, pedido);
            else if (context.Request.HttpMethod == "POST" && caminho.EndsWith("/pacotes/consulta", StringComparison.Ordinal))
                Consultar(context, pedido);
            else
                Responder(context, 404, new JObject { ["error"] = "Serviço inexistente: " + context.Request.Path });
        }

        private static void Autenticar(HttpContext context, JObject pedido)
        {
            var usuario = (string)pedido["username"] ?? "";
            var senha = (string)pedido["password"] ?? "";
            if ((string)pedido["grant_type"] != "password" || usuario != ConfigurationManager.AppSettings["usuario"]
                || senha != ConfigurationManager.AppSettings["senha"])
            {
                Responder(context, 401, new JObject { ["error"] = "Usuário ou senha inválidos" });
                return;
            }
            var token = Guid.NewGuid().ToString("N");
            var sessao = Guid.NewGuid().ToString("N");
            Sessoes[token] = sessao;
            context.Response.Cookies.Add(new HttpCookie(Cookie, sessao) { Path = "/", HttpOnly = true });
            Responder(context, 200, new JObject
            {
                ["access_token"] = token, ["token_type"] = "bearer", ["expires_in"] = 3600, ["senha_expirada"] = false,
                ["token_id"] = sessao, ["user_id"] = usuario,
            });
        }

        private static void Consultar(HttpContext context, JObject filtros)
        {
            var autorizacao = context.Request.Headers["Authorization"] ?? "";
            var token = autorizacao.StartsWith("Bearer ", StringComparison.Ordinal) ? autorizacao.Substring(7) : null;
            if (token == null || !Sessoes.TryGetValue(token, out var sessao) || context.Request.Cookies[Cookie]?.Value != sessao)
            {
                Responder(context, 401, new JObject { ["error"] = "Token ou sessão inválidos" });
                return;
            }

            var campos = new[] { "cd_uni_ori", "cd_pacote", "cd_item", "tp_tabela", "tp_acomodacao", "st_pacote", "cd_espec", "tp_pacote", "tp_internacao" };
            var achados = Pacotes().Where(p => campos.All(c => Vazio(filtros[c]) || p[c].ToString() == filtros[c].ToString())
                && (Vazio(filtros["cd_prest"]) || p["prestadores"].Any(x => x["cd_prest"].ToString() == filtros["cd_prest"].ToString()))
                && (Vazio(filtros["cd_cpf_cnpj"]) || p["prestadores"].Any(x => x["cd_cpf_cnpj"].ToString() == filtros["cd_cpf_cnpj"].ToString())))
                .ToList();
            var offset = Vazio(filtros["offset"]) ? 0 : (int)filtros["offset"];
            var limit = Vazio(filtros["limit"]) ? 20 : (int)filtros["limit"];
            Responder(context, 200, new JObject
            {
                ["total"] = achados.Count,
                ["rows"] = new JArray(achados.Skip(offset).Take(limit)),
                ["status"] = new JObject { ["ds_status_execucao"] = achados.Count > 0 ? "Sucesso" : "Nenhum pacote encontrado", ["id_status_execucao"] = achados.Count > 0 ? 1 : 0 },
                ["offset"] = offset,
                ["limit"] = limit,
            });
        }

        private static bool Vazio(JToken valor) => valor == null || valor.Type == JTokenType.Null || valor.ToString() == "";

        private static IEnumerable<JObject> Pacotes() =>
            File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pacotes.csv"), Encoding.UTF8)
                .Where(l => l.Length > 0 && l[0] != '#')
                .Select(l => l.Split(';'))
                .Select(c => new JObject
                {
                    ["cd_uni_ori"] = int.Parse(c[0]), ["nm_uni_ori"] = c[1], ["cd_pacote"] = long.Parse(c[2]), ["cd_item"] = long.Parse(c[3]),
                    ["ds_item"] = c[4], ["tp_tabela"] = c[5], ["tp_acomodacao"] = c[6], ["st_pacote"] = int.Parse(c[7]), ["cd_espec"] = long.Parse(c[8]),
                    ["tp_pacote"] = int.Parse(c[9]), ["tp_internacao"] = int.Parse(c[10]), ["vl_pacote"] = decimal.Parse(c[11], CultureInfo.InvariantCulture),
                    ["dt_inicio_vigencia"] = c[12], ["qt_servico"] = 1,
                    ["prestadores"] = new JArray(c[13].Split('|').Select(p => p.Split(':')).Select(p => new JObject
                    {
                        ["cd_prest"] = long.Parse(p[0]), ["cd_cpf_cnpj"] = long.Parse(p[1]), ["nm_prest"] = p[2],
                    })),
                });

        private static void Responder(HttpContext context, int status, JObject corpo)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.Charset = "utf-8";
            context.Response.Write(corpo.ToString(Formatting.None));
        }
    }
}
