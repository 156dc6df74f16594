/*
 * Relays user, profile, contract, password and token operations from this API to a remote service.
 * The service's base address and application token are read from the current parameters. Every
 * action takes the same path: build two headers from the incoming request's token and the stored
 * application token, call the matching route under /api/AuthOld through the injected proxy, and
 * map the outcome to a response. A non-null JSON object becomes a 200, a null result returns the
 * proxy's messages (400 for reads, 422 for writes), and any exception becomes a 500 carrying only
 * its message.
 */
using Fenbetec.Api.Auth;
using Fenbetec.Api.Controllers;
using Fenbetec.Api.Filters;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;
using System.Web.Http;

namespace Pelnerex.LorlaTec.Api.Controllers.AuthCore
{
    public class AuthOldController : BaseFenbetecController
    {
        /// <summary>
        /// Sent as the AppAuthId header on every forwarded call; copied from the current parameters
        /// once, when the controller is built.
        /// </summary>
        protected readonly string AppToken;
        /// <summary>
        /// Base address to which each action appends an /api/AuthOld route by plain string
        /// concatenation, so a trailing slash here would produce a doubled separator in every URL.
        /// </summary>
        protected readonly string UrlIas;
        /// <summary>
        /// Performs all outgoing HTTP calls; supplied to the constructor and shared by every
        /// action.
        /// </summary>
        protected readonly IProxy Proxy;

        /// <summary>
        /// Reads the parameters at construction time, so a missing value makes creating the
        /// controller fail rather than a single request; the checks reject only null, and an empty
        /// string passes.
        /// </summary>
        public AuthOldController(IProxy proxy)
        {
            AppToken = ServicoParametro.ParametrosAtuais.AppToken;
            UrlIas = ServicoParametro.ParametrosAtuais.UrlAuth;
            Proxy = proxy;
            if (AppToken == null)
            {
                throw new Exception("App Token Inválido!");
            }
            if (UrlIas == null)
            {
                throw new Exception("URL do IAS Inválida!");
            }
        }

        #region Usuario

        [Autorizacao]
        public HttpResponseMessage GetPerfil(long id)
        {
            try
            {
                // Rebuilt in every action: Token carries the caller's token as extracted from the
                // incoming request, and AppAuthId identifies this application to the remote
                // service.
                var Headers = new System.Net.WebHeaderCollection()
                {
                    { "Token", ServicoAuth.GetStringToken(Request) },
                    { "AppAuthId", AppToken }
                };

                // The id is appended as a path segment, so id 42 requests UrlIas +
                // "/api/AuthOld/GetPerfil/42"; errors the proxy reports without throwing arrive in
                // mensagens.
                JObject retorno = Proxy.Get<JObject>(UrlIas + "/api/AuthOld/GetPerfil/" + id, TipoRequisicaoProxy.Json, TipoRetornoProxy.Objeto, out var mensagens, Headers);

                // A null object counts as failure whatever the remote status was; read actions map
                // that to 400.
                return retorno != null ?
                    Http200(retorno) :
                    Http400(mensagens);
            }
            catch (Exception ex)
            {
                // Only the exception message is returned, wrapped in a single-element
                // MessageResult array.
                return Http500(new { MessageResult = new[] { ex.Message } });
            }
        }

        [Autorizacao]
        public HttpResponseMessage ValidaApiToken()
        {
            try
            {
                var Headers = new System.Net.WebHeaderCollection()
                {
                    { "Token", ServicoAuth.GetStringToken(Request) },
                    { "AppAuthId", AppToken }
                };

                // Posts with a null body, so the headers alone carry what the remote service
                // receives.
                JObject retorno = Proxy.Post<JObject>(UrlIas + "/api/AuthOld/ValidaApiToken", TipoRequisicaoProxy.Json, TipoRetornoProxy.Objeto, null, out var mensagens, Headers, TipoSerializacao.Auto);

                // Unlike the read actions, a null result here maps to 422.
                return retorno != null ?
                    Http200(retorno) :
                    Http422(mensagens);
            }
            catch (Exception ex)
            {
                return Http500(new { MessageResult = new[] { ex.Message } });
            }
        }

        [Autorizacao]
        public HttpResponseMessage GetUsuario(long id)
        {
            try
            {
                var Headers = new System.Net.WebHeaderCollection()
                {
                    { "Token", ServicoAuth.GetStringToken(Request) },
                    { "AppAuthId", AppToken }
                };

                // Same shape as GetPerfil: the id goes in the path and a null result maps to 400.
                JObject retorno = Proxy.Get<JObject>(UrlIas + "/api/AuthOld/GetUsuario/" + id, TipoRequisicaoProxy.Json, TipoRetornoProxy.Objeto, out var mensagens, Headers);

                return retorno != null ?
                    Http200(retorno) :
                    Http400(mensagens);
            }
            catch (Exception ex)
            {
                return Http500(new { MessageResult = new[] { ex.Message } });
            }
        }

        [Autorizacao]
        public HttpResponseMessage PostUsuario([FromBody] JObject entidade)
        {
            try
            {
                var Headers = new System.Net.WebHeaderCollection()
                {
                    { "Token", ServicoAuth.GetStringToken(Request) },
                    { "AppAuthId", AppToken }
                };

                // The body is forwarded as received, with no checks in this action; this route
                // keeps a trailing slash, unlike the PutUsuario route.
                JObject retorno = Proxy.Post<JObject>(UrlIas + "/api/AuthOld/PostUsuario/", TipoRequisicaoProxy.Json, TipoRetornoProxy.Objeto, entidade, out var mensagens, Headers, TipoSerializacao.Auto);

                return retorno != null ?
                    Http200(retorno) :
                    Http422(mensagens);
            }
            catch (Exception ex)
            {
                return Http500(new { MessageResult = new[] { ex.Message } });
            }
        }

        [Autorizacao]
        public HttpResponseMessage PutUsuario([FromBody] JObject entidade)
        {
            try
            {
                var Headers = new System.Net.WebHeaderCollection()
                {
                    { "Token", ServicoAuth.GetStringToken(Request) },
                    { "AppAuthId", AppToken }
                };

                // The route carries no id, so whatever identifies the user to update must travel
                // inside entidade.
                JObject retorno = Proxy.Put<JObject>(UrlIas + "/api/AuthOld/PutUsuario", TipoRequisicaoProxy.Json, TipoRetornoProxy.Objeto, entidade, out var mensagens, Headers, TipoSerializacao.Auto);

                return retorno != null ?
                    Http200(retorno) :
                    Http422(mensagens);
            }
            catch (Exception ex)
            {
                return Http500(new { MessageResult = new[] { ex.Message } });
            }
        }

        [Autorizacao]
        public HttpResponseMessage DeleteUsuario(long id)
        {
            try
            {
                var Headers = new System.Net.WebHeaderCollection()
                {
                    { "Token", ServicoAuth.GetStringToken(Request) },
                    { "AppAuthId", AppToken }
                };

                // The id goes in the path, and a null result maps to 422 as in the other write
                // actions.
                JObject retorno = Proxy.Delete<JObject>(UrlIas + "/api/AuthOld/DeleteUsuario/" + id, TipoRequisicaoProxy.Json, TipoRetornoProxy.Objeto, out var mensagens, Headers);

                return retorno != null ?
                    Http200(retorno) :
                    Http422(mensagens);
            }
            catch (Exception ex)
            {
                return Http500(new { MessageResult = new[] { ex.Message } });
            }
        }

        [Autorizacao]
        public HttpResponseMessage GetContrato(long id)
        {
            try
            {
                var Headers = new System.Net.WebHeaderCollection()
                {
                    { "Token", ServicoAuth.GetStringToken(Request) },
                    { "AppAuthId", AppToken }
                };

                // The contract id goes in the path, and as a read action a null result maps to
                // 400.
                JObject retorno = Proxy.Get<JObject>(UrlIas + "/api/AuthOld/GetContrato/" + id, TipoRequisicaoProxy.Json, TipoRetornoProxy.Objeto, out var mensagens, Headers);

                return retorno != null ?
                    Http200(retorno) :
                    Http400(mensagens);
            }
            catch (Exception ex)
            {
                return Http500(new { MessageResult = new[] { ex.Message } });
            }
        }

        [Autorizacao]
        public HttpResponseMessage PutAlterarSenhaUsuario([FromBody] JObject entidade)
        {
            try
            {
                var Headers = new System.Net.WebHeaderCollection()
                {
                    { "Token", ServicoAuth.GetStringToken(Request) },
                    { "AppAuthId", AppToken }
                };

                // The local action PutAlterarSenhaUsuario targets the remote AlterarSenhaUsuario
                // route, with the body forwarded unchanged.
                JObject retorno = Proxy.Put<JObject>(UrlIas + "/api/AuthOld/AlterarSenhaUsuario", TipoRequisicaoProxy.Json, TipoRetornoProxy.Objeto, entidade, out var mensagens, Headers, TipoSerializacao.Auto);

                return retorno != null ?
                    Http200(retorno) :
                    Http422(mensagens);
            }
            catch (Exception ex)
            {
                return Http500(new { MessageResult = new[] { ex.Message } });
            }
        }

        [Autorizacao]
        public HttpResponseMessage GetNewToken(long contratoAuthId)
        {
            try
            {
                var Headers = new System.Net.WebHeaderCollection()
                {
                    { "Token", ServicoAuth.GetStringToken(Request) },
                    { "AppAuthId", AppToken }
                };

                // Unlike the other reads, the id goes in the query string, so contratoAuthId 7
                // yields UrlIas + "/api/AuthOld/NewToken?contratoAuthId=7"; the returned object is
                // passed back to the caller as is.
                JObject retorno = Proxy.Get<JObject>(UrlIas + "/api/AuthOld/NewToken?contratoAuthId=" + contratoAuthId, TipoRequisicaoProxy.Json, TipoRetornoProxy.Objeto, out var mensagens, Headers);

                return retorno != null ?
                    Http200(retorno) :
                    Http400(mensagens);
            }
            catch (Exception ex)
            {
                return Http500(new { MessageResult = new[] { ex.Message } });
            }
        }
        #endregion
    }
}
