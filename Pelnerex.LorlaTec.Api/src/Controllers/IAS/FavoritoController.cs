/*
 * Forwards list, create, update and delete requests for Favorito entities to a remote API. The
 * API's base URL and app token are read from the current parameters when the controller is built.
 * Each action builds headers with the caller's token and the app token, then calls the injected
 * proxy. A null proxy result becomes Http400 with the proxy's returned messages, a non-null result
 * becomes Http200, and any exception becomes Http500 with the exception message. Only Get narrows
 * the call, adding a filter on the logged-in user's id.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Fenbetec.Api.Auth;
using Fenbetec.Api.Controllers;
using Fenbetec.Api.Filters;
using Fenbetec.Api.Tools;
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Auth.Dominio.ViewModels;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Util;
using Fenbetec.Dominio.ViewModels;

namespace Pelnerex.LorlaTec.Api.Controllers.IAS
{
    /// <summary>
    /// Every action carries Autorizacao, and each builds its URL from the remote base URL plus
    /// /api/ and the type name Favorito.
    /// </summary>
    public class FavoritoController : BaseFenbetecController
    {
        private readonly string _appToken;
        private readonly string _urlIas;
        private readonly IProxy _proxy;

        public FavoritoController(IProxy proxy)
        {
            // Both values are read once per controller instance, and only a null value for either
            // is rejected below, so no action can run with a null app token or base URL.
            _appToken = ServicoParametro.ParametrosAtuais.AppToken;
            _urlIas = ServicoParametro.ParametrosAtuais.UrlAuth;
            _proxy = proxy;

            if (_appToken == null)
                throw new Exception("App Token Inválido!");

            if (_urlIas == null)
                throw new Exception("URL do IAS Inválida!");
        }

        /// <summary>
        ///     RETORNA TODOS OS FAVORITOS
        /// </summary>
        /// <returns></returns>
        [Autorizacao]
        public HttpResponseMessage Get()
        {
            try
            {                
                // The Token header carries the string token taken from the incoming request and
                // AppToken carries the application token, so the remote side receives both on
                // every call.
                var headers = new WebHeaderCollection
                              {
                                  { "Token", ServicoAuth.GetStringToken(Request) },
                                  { "AppToken", _appToken }
                              };

                //recuperar o token do usuário logado através do token enviado na requisição
                var token = ServicoAuth.RecuperarToken(Request);
                // The request's own query parameters are kept, and a usuario/id filter holding the
                // caller's user id is added or appended, so the call always carries that id
                // alongside any client filters.
                var filters = ProxyTools.AddOrAppendFilter(ProxyTools.GetParams(Request), "usuario/id",
                                                           token.UsuarioId);

                // The retornos out value holds the proxy's messages and is only used when the
                // result is null.
                var entidades = _proxy.Get<List<Favorito>>($"{_urlIas}/api/{typeof(Favorito).Name}",
                                                           TipoRequisicaoProxy.DoIAS,
                                                           TipoRetornoProxy.Objeto,
                                                           out var retornos,
                                                           headers,
                                                           filters);

                // A null list counts as a failed call, while an empty list still returns Http200.
                return entidades == null ? Http400(retornos) : Http200(entidades);
            }
            catch (Exception e)
            {
                // Failures from header building, token recovery or the proxy all end here, and
                // only the message text goes back, inside an erros array.
                return Http500(new { erros = new[] { e.Message } });
            }
        }


        [Autorizacao]
        public virtual HttpResponseMessage Post([FromBody] Favorito entidade)
        {
            try
            {                
                var headers = new WebHeaderCollection
                              {
                                  { "Token", ServicoAuth.GetStringToken(Request) },
                                  { "AppToken", _appToken }
                              };

                // The entity from the body is sent as received, and no check on it happens here
                // before the remote call.
                var enti = _proxy.Post<Favorito>($"{_urlIas}/api/{typeof(Favorito).Name}/",
                                       TipoRequisicaoProxy.DoIAS,
                                       TipoRetornoProxy.Objeto,
                                       entidade,
                                       out var retornos,
                                       headers);

                return enti == null ? Http400(retornos) : Http200(enti);
            }
            catch (Exception e)
            {
                return Http500(new { erros = new[] { e.Message } });
            }
        }

        [Autorizacao]
        public virtual HttpResponseMessage Put([FromBody] Favorito entidade)
        {
            try
            {                
                var headers = new WebHeaderCollection
                              {
                                  { "Token", ServicoAuth.GetStringToken(Request) },
                                  { "AppToken", _appToken }
                              };
                // This works like Post but uses Put, so the entity to update must be identified
                // inside the body, since the URL carries no id.
                var json = _proxy.Put<Favorito>($"{_urlIas}/api/{typeof(Favorito).Name}/",
                                      TipoRequisicaoProxy.DoIAS,
                                      TipoRetornoProxy.Objeto,
                                      entidade,
                                      out var retornos,
                                      headers);
                return json == null ? Http400(retornos) : Http200(json);
            }
            catch (Exception e)
            {
                return Http500(new { erros = new[] { e.Message } });
            }
        }

        //DELETE
        [Autorizacao]
        public virtual HttpResponseMessage Delete(int id)
        {
            try
            {                
                var headers = new WebHeaderCollection
                              {
                                  { "Token", ServicoAuth.GetStringToken(Request) },
                                  { "AppToken", _appToken }
                              };
                
                // The route id goes into the URL path, so id 7 yields {base}/api/Favorito/7/.
                var json = _proxy.Delete<Favorito>($"{_urlIas}/api/{typeof(Favorito).Name}/{id}/",
                                                   TipoRequisicaoProxy.DoIAS,
                                                   TipoRetornoProxy.Objeto,
                                                   out var retornos,
                                                   headers);

                return json == null ? Http400(retornos) : Http200(json);
            }
            catch (Exception e)
            {
                return Http500(new { erros = new[] { e.Message } });
            }
        }
    }
}
