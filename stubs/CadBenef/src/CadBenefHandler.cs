// Stand-in for the CadBenef beneficiary registry server, not the real one. POST /CadBenef/oauth/token with Basic
// client id:secret (those of its Web.config) answers access_token, token_type, expires_in; other credentials get 401
// {"errors"}. With that bearer token (else 401 {"errors"}), on its registry (Beneficiarios.csv at start, in memory):
//  POST /CadBenef/movimentacao (JSON MovimentacaoCadastralEnvio): registers dadosBeneficiario.carteirinhaBeneficiario;
//  PATCH /CadBenef/movimentacao/<card>: updates a registered beneficiary;
//  DELETE /CadBenef/movimentacao/<card>?codigoControleTransacao&motivoExclusaoBeneficiario&...: removes it.
// POST and PATCH answer MovimentacaoCadastralRetorno JSON, dadosBeneficiario.statusProcessamento "S" or "E" with its
// code: CB001 no card, CB002 already registered, CB003 not registered (also a card other than the path's). DELETE of
// a card not registered, or without motivoExclusaoBeneficiario (CB004), answers 422 {"errors":[{code, message}]}.
using System;
using System.Collections.Concurrent;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CadBenef
{
    public class CadBenefHandler : IHttpHandler
    {
        private static readonly ConcurrentDictionary<string, bool> Tokens = new ConcurrentDictionary<string, bool>();
        private static readonly Lazy<ConcurrentDictionary<string, JObject>> Registro = new Lazy<ConcurrentDictionary<string, JObject>>(() =>
            new ConcurrentDictionary<string, JObject>(
                File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Beneficiarios.csv"), Encoding.UTF8)
                    .Where(l => l.Length > 0 && l[0] != '#').Select(l => l.Split(';'))
                    .ToDictionary(c => c[0], c => new JObject { ["carteirinhaBeneficiario"] = c[0], ["codigoControleDaldarenBrasil"] = c[1] })));

        public bool IsReusable => true;

        public void ProcessRequest(HttpContext context)
        {
            var partes = context.Request.Path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            var metodo = context.Request.HttpMethod;
            if (metodo == "POST" && context.Request.Path.EndsWith("/oauth/token", StringComparison.Ordinal))
            {
                Token(context);
                return;
            }
            var autorizacao = context.Request.Headers["Authorization"] ?? "";
            if (!autorizacao.StartsWith("Bearer ", StringComparison.Ordinal) || !Tokens.ContainsKey(autorizacao.Substring(7)))
            {
                Erros(context, 401, "401", "Token inválido");
                return;
            }
            var i = Array.IndexOf(partes, "movimentacao");
            var cartaoCaminho = i >= 0 && partes.Length > i + 1 ? partes[i + 1] : null;
            if (i < 0 || (metodo == "POST") != (cartaoCaminho == null) || !new[] { "POST", "PATCH", "DELETE" }.Contains(metodo))
            {
                Erros(context, 404, "404", "Serviço inexistente: " + metodo + " " + context.Request.Path);
                return;
            }
            if (metodo == "DELETE")
            {
                Excluir(context, cartaoCaminho);
                return;
            }

            JObject envio;
            using (var leitor = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                envio = JObject.Parse(leitor.ReadToEnd());
            var dados = envio["dadosBeneficiario"] as JObject ?? new JObject();
            var cartao = (string)dados["carteirinhaBeneficiario"];
            string codigo, mensagem;
            if (string.IsNullOrWhiteSpace(cartao))
                (codigo, mensagem) = ("CB001", "carteirinhaBeneficiario não informada");
            else if (metodo == "POST" && Registro.Value.ContainsKey(cartao))
                (codigo, mensagem) = ("CB002", $"Beneficiário {cartao} já cadastrado");
            else if (metodo == "PATCH" && (cartao != cartaoCaminho || !Registro.Value.ContainsKey(cartao)))
                (codigo, mensagem) = ("CB003", $"Beneficiário {cartaoCaminho} não cadastrado");
            else
            {
                var registro = Registro.Value.GetOrAdd(cartao, c => new JObject { ["carteirinhaBeneficiario"] = c, ["codigoControleDaldarenBrasil"] = "CB" + c });
                registro.Merge(dados);
                registro["codigoControleDaldarenBrasil"] = "CB" + cartao;
                (codigo, mensagem) = ("CB000", metodo == "POST" ? "Inclusão processada" : "Alteração processada");
            }
            Responder(context, 200, new JObject
            {
                ["dadosBeneficiario"] = new JObject
                {
                    ["carteirinhaBeneficiario"] = cartao,
                    ["codigoControleDaldarenBrasil"] = codigo == "CB000" ? "CB" + cartao : null,
                    ["statusProcessamento"] = new JArray(new JObject
                    {
                        ["status"] = codigo == "CB000" ? "S" : "E", ["codigoMensagem"] = codigo, ["descricaoMensagem"] = mensagem,
                    }),
                },
                ["compartilhamentoRisco"] = codigo == "CB000" ? envio["compartilhamentoRisco"] : null,
            });
        }

        private static void Token(HttpContext context)
        {
            var autorizacao = context.Request.Headers["Authorization"] ?? "";
            var credenciais = autorizacao.StartsWith("Basic ", StringComparison.Ordinal)
                ? Encoding.GetEncoding("ISO-8859-1").GetString(Convert.FromBase64String(autorizacao.Substring(6))) : "";
            if (credenciais != ConfigurationManager.AppSettings["clientId"] + ":" + ConfigurationManager.AppSettings["clientSecret"])
            {
                Erros(context, 401, "401", "Cliente inválido");
                return;
            }
            var token = Guid.NewGuid().ToString("N");
            // Tokens are never removed, so each one stays valid until the process ends, although
            // the reply announces expires_in 3600, which under OAuth 2.0 gives the token a
            // lifetime of that many seconds.
            Tokens[token] = true;
            Responder(context, 200, new JObject { ["access_token"] = token, ["token_type"] = "bearer", ["expires_in"] = 3600 });
        }

        private static void Excluir(HttpContext context, string cartao)
        {
            if (string.IsNullOrWhiteSpace(context.Request.QueryString["motivoExclusaoBeneficiario"]))
                Erros(context, 422, "CB004", "motivoExclusaoBeneficiario não informado");
            else if (!Registro.Value.TryRemove(cartao, out _))
                Erros(context, 422, "CB003", $"Beneficiário {cartao} não cadastrado");
            else
                Responder(context, 200, new JObject
                {
                    ["dadosBeneficiario"] = new JObject
                    {
                        ["carteirinhaBeneficiario"] = cartao,
                        ["dataExclusaoBeneficiario"] = context.Request.QueryString["dataExclusaoBeneficiario"],
                        ["motivoExclusaoBeneficiario"] = context.Request.QueryString["motivoExclusaoBeneficiario"],
                        ["statusProcessamento"] = new JArray(new JObject
                        {
                            ["status"] = "S", ["codigoMensagem"] = "CB000", ["descricaoMensagem"] = "Exclusão processada",
                        }),
                    },
                });
        }

        private static void Erros(HttpContext context, int status, string codigo, string mensagem) =>
            Responder(context, status, new JObject { ["errors"] = new JArray(new JObject { ["code"] = codigo, ["message"] = mensagem }) });

        private static void Responder(HttpContext context, int status, JObject corpo)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.Charset = "utf-8";
            context.Response.Write(corpo.ToString(Formatting.None));
        }
    }
}
