// Stand-in for the Nordato card API (an outside server): an HttpListener that holds virtual cards
// (token, card number, name, validity) from a data file or added by the caller, and checks tokens.
//   GET cartaovirtual/api/v1/check-token/{token} with Basic username:password
//     wrong or missing credentials      -> 401
//     known token, validity not passed  -> 200 {token, beneficiario, nome, validadetoken}
//     unknown or expired token          -> 400 {statusCode, errorMessage}
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace NordatoCartaoVirtual.StandIn
{
    public sealed class CartaoVirtualServer : IDisposable
    {
        public const string CheckToken = "cartaovirtual/api/v1/check-token/";
        public const string TokenInvalido = "Token inválido";
        public const string TokenExpirado = "Token expirado";

        private readonly string _username;
        private readonly string _password;
        private readonly HttpListener _listener = new HttpListener();
        private readonly ConcurrentDictionary<string, Cartao> _cartoes = new ConcurrentDictionary<string, Cartao>();

        public CartaoVirtualServer(string username, string password)
        {
            _username = username;
            _password = password;
        }

        public void AddCard(string token, string beneficiario, string nome, DateTime validadeToken)
        {
            _cartoes[token] = new Cartao { token = token, beneficiario = beneficiario, nome = nome, validadetoken = validadeToken };
        }

        /// <summary>Reads "token;beneficiario;nome;validadetoken" lines after a header line.</summary>
        public void LoadCards(string arquivo)
        {
            var linhas = File.ReadAllLines(arquivo, Encoding.UTF8);
            for (var i = 1; i < linhas.Length; i++)
            {
                var campos = linhas[i].Split(';');
                if (campos.Length < 4)
                    continue;
                AddCard(campos[0].Trim(), campos[1].Trim(), campos[2].Trim(),
                        DateTime.Parse(campos[3].Trim(), CultureInfo.InvariantCulture));
            }
        }

        public void Start(string url)
        {
            _listener.Prefixes.Add(url);
            _listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        private void Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                catch (InvalidOperationException) { return; }

                try { Handle(context); }
                catch (Exception ex) { Reply(context, 500, new Erro { statusCode = "500", errorMessage = ex.Message }); }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath.TrimStart('/');

            if (request.HttpMethod != "GET" || !path.StartsWith(CheckToken, StringComparison.Ordinal))
            {
                Reply(context, 404, new Erro { statusCode = "404", errorMessage = "Rota não encontrada" });
                return;
            }

            if (!Autorizado(request.Headers["Authorization"]))
            {
                context.Response.AddHeader("WWW-Authenticate", "Basic");
                Reply(context, 401, new Erro { statusCode = "401", errorMessage = "Não autorizado" });
                return;
            }

            var token = Uri.UnescapeDataString(path.Substring(CheckToken.Length));
            Cartao cartao;
            if (!_cartoes.TryGetValue(token, out cartao))
                Reply(context, 400, new Erro { statusCode = "400", errorMessage = TokenInvalido });
            else if (cartao.validadetoken < DateTime.Now)
                Reply(context, 400, new Erro { statusCode = "400", errorMessage = TokenExpirado });
            else
                Reply(context, 200, cartao);
        }

        private bool Autorizado(string authorization)
        {
            const string basic = "Basic ";
            if (authorization == null || !authorization.StartsWith(basic, StringComparison.OrdinalIgnoreCase))
                return false;

            string credenciais;
            try { credenciais = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(basic.Length).Trim())); }
            catch (FormatException) { return false; }

            return credenciais == _username + ":" + _password;
        }

        private static void Reply(HttpListenerContext context, int status, object body)
        {
            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        public void Dispose()
        {
            if (_listener.IsListening)
                _listener.Stop();
            _listener.Close();
        }

        private sealed class Cartao
        {
            public string token { get; set; }
            public string beneficiario { get; set; }
            public string nome { get; set; }
            public DateTime validadetoken { get; set; }
        }

        private sealed class Erro
        {
            public string statusCode { get; set; }
            public string errorMessage { get; set; }
        }
    }
}
