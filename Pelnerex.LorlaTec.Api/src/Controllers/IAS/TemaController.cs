/*
 * Forwards a theme choice to the remote service at UrlAuth and returns what it sends back. The
 * constructor reads the app token and base URL from ServicoParametro.ParametrosAtuais and throws
 * if either is null. Post then sends the caller's token and the app token as headers and posts the
 * view model to /api/Tema/. A null reply maps to Http400, a reply to Http200, and an exception to
 * Http500.
 */
using Fenbetec.Api.Auth;
using Fenbetec.Api.Controllers;
using Fenbetec.Api.Filters;
using Fenbetec.Api.ViewModels;
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Auth.Dominio.ViewModels;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Util;
using Fenbetec.Dominio.ViewModels;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace Pelnerex.LorlaTec.Api.Controllers.IAS
{
    public class TemaController : BaseFenbetecController
    {
        private readonly string _appToken;
        private readonly string _urlIas;
        private readonly IProxy _proxy;

        public TemaController(IProxy proxy)
        {
            _appToken = ServicoParametro.ParametrosAtuais.AppToken;
            _urlIas = ServicoParametro.ParametrosAtuais.UrlAuth;
            _proxy = proxy;
            if (_appToken == null)
            {
                throw new Exception("App Token Inválido!");
            }

            if (_urlIas == null)
            {
                throw new Exception("URL do IAS Inválida!");
            }
        }

        [Autorizacao]
        public HttpResponseMessage Post([FromBody] Fenbetec.Api.ViewModels.TemaViewModel vm)
        {
            try
            {
                IList<Retorno> erros;
                WebHeaderCollection header = new WebHeaderCollection() { { "Token", ServicoAuth.GetStringToken(Request) }, { "AppToken", _appToken } };
                // The reply is deserialized as a Usuario, so the Http200 body is that user object
                // rather than the theme that was posted.
                var user = _proxy.Post<Usuario>(_urlIas + "/api/Tema/", TipoRequisicaoProxy.MesmoUsuarioAntigo, TipoRetornoProxy.Nulo, vm, out erros, header, TipoSerializacao.FormUrlEncoded);
                if (user == null)
                    return Http400(erros);

                return Http200(user);
            }
            catch (Exception ex)
            {
                return Http500(new { erros = new string[] { ex.Message } });
            }
        }
    }
}
