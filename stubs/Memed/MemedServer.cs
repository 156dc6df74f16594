// Stand-in for the Memed prescription API (an outside server): an HttpListener that keeps the
// prescribers it gets and their prescriptions in memory and issues a token per prescriber.
//   GET  v1/sinapse-prescricao/usuarios/{external_id}?api-key=&secret-key=  -> the prescriber or 404
//   POST v1/sinapse-prescricao/usuarios?api-key=&secret-key=                -> registers it, with a token
//   POST v1/prescricoes?token=                                               -> keeps a prescription
//   GET  v1/prescricoes/{id}?token=                                          -> that prescriber's prescription or 404
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace Memed.StandIn
{
    public sealed class MemedServer : IDisposable
    {
        private const string Usuarios = "v1/sinapse-prescricao/usuarios";
        private const string Prescricoes = "v1/prescricoes";

        private readonly string _apiKey;
        private readonly string _secretKey;
        private readonly HttpListener _listener = new();
        /// <summary>
        /// Prescribers, their tokens and their prescriptions live only in this process's memory, so
        /// a restart loses them, unlike the real service, which keeps them.
        /// </summary>
        private readonly ConcurrentDictionary<string, JsonObject> _usuarios = new();
        private readonly ConcurrentDictionary<long, (string Token, JsonObject Prescricao)> _prescricoes = new();
        private long _ids;

        public MemedServer(string apiKey, string secretKey)
        {
            _apiKey = apiKey;
            _secretKey = secretKey;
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

                try { Handle(context); }
                catch (Exception ex) { Reply(context, 500, new JsonObject { ["error"] = ex.Message }); }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url!.AbsolutePath.Trim('/');

            if (path.StartsWith(Usuarios))
            {
                if (request.QueryString["api-key"] != _apiKey || request.QueryString["secret-key"] != _secretKey)
                {
                    Reply(context, 401, Errors("Chaves de API inválidas"));
                    return;
                }

                if (request.HttpMethod == "GET" && path.Length > Usuarios.Length)
                {
                    var externalId = Uri.UnescapeDataString(path.Substring(Usuarios.Length + 1));
                    if (_usuarios.TryGetValue(externalId, out var usuario))
                        Reply(context, 200, Data(usuario));
                    else
                        Reply(context, 404, Errors("Usuário não encontrado"));
                    return;
                }

                if (request.HttpMethod == "POST" && path == Usuarios)
                {
                    var attributes = ReadBody(request)?["data"]?["attributes"]?.AsObject();
                    var externalId = attributes?["external_id"]?.GetValue<string>();
                    if (string.IsNullOrWhiteSpace(externalId) || string.IsNullOrWhiteSpace(attributes["nome"]?.GetValue<string>()))
                    {
                        Reply(context, 422, Errors("external_id e nome são obrigatórios"));
                        return;
                    }

                    var usuario = (JsonObject)attributes.DeepClone();
                    usuario["id"] = Interlocked.Increment(ref _ids);
                    usuario["token"] = Convert.ToHexString(Guid.NewGuid().ToByteArray()).ToLowerInvariant();
                    if (!_usuarios.TryAdd(externalId, usuario))
                    {
                        Reply(context, 409, Errors("Usuário já cadastrado"));
                        return;
                    }

                    Reply(context, 201, Data(usuario));
                    return;
                }
            }

            if (path.StartsWith(Prescricoes))
            {
                var token = request.QueryString["token"];
                if (string.IsNullOrEmpty(token) || !TokenExists(token))
                {
                    Reply(context, 401, Errors("Token inválido"));
                    return;
                }

                if (request.HttpMethod == "POST" && path == Prescricoes)
                {
                    var prescricao = ReadBody(request)?["data"]?["attributes"]?.AsObject() ?? new JsonObject();
                    var id = Interlocked.Increment(ref _ids);
                    prescricao = (JsonObject)prescricao.DeepClone();
                    prescricao["id"] = id;
                    _prescricoes[id] = (token, prescricao);
                    Reply(context, 201, Data(prescricao));
                    return;
                }

                if (request.HttpMethod == "GET" && long.TryParse(path.Substring(Prescricoes.Length).Trim('/'), out var prescricaoId)
                    && _prescricoes.TryGetValue(prescricaoId, out var kept) && kept.Token == token)
                {
                    Reply(context, 200, Data(kept.Prescricao));
                    return;
                }

                Reply(context, 404, Errors("Prescrição não encontrada"));
                return;
            }

            Reply(context, 404, Errors("Rota não encontrada"));
        }

        private bool TokenExists(string token)
        {
            foreach (var usuario in _usuarios.Values)
                if (usuario["token"]?.GetValue<string>() == token)
                    return true;
            return false;
        }

        private static JsonNode ReadBody(HttpListenerRequest request)
        {
            using var reader = new StreamReader(request.InputStream, Encoding.UTF8);
            var body = reader.ReadToEnd();
            return string.IsNullOrWhiteSpace(body) ? null : JsonNode.Parse(body);
        }

        private static JsonObject Data(JsonObject attributes) => new()
        {
            ["data"] = new JsonObject { ["id"] = attributes["id"]?.DeepClone(), ["attributes"] = attributes.DeepClone() }
        };

        private static JsonObject Errors(string detail) => new()
        {
            ["errors"] = new JsonArray(new JsonObject { ["detail"] = detail })
        };

        private static void Reply(HttpListenerContext context, int status, JsonNode body)
        {
            var bytes = Encoding.UTF8.GetBytes(body.ToJsonString(new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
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
    }
}
