/*
 * Forwards the caller's own-information requests to a remote service. Its base URL and app token
 * are read from ServicoParametro.ParametrosAtuais when the controller is built. Every action
 * follows the same path: it builds a header collection holding the caller's token, taken from the
 * incoming Request by ServicoAuth, and the app token, then calls the matching route under
 * _urlIas/api/MinhaInformacao through IProxy and translates the outcome. A null proxy result
 * becomes Http400 with the errors the proxy wrote to its out parameter, a non-null result becomes
 * Http200, and any exception becomes Http500 with its message inside an erros array.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web;
using System.Net;
using Pelnerex.LorlaTec.Api.Controllers.IAS;
using System.Collections;
using Fenbetec.Dominio.Servicos;
using Newtonsoft.Json.Linq;
using Fenbetec.Api.Auth;
using System.Net.Http.Headers;
using System.Web.Http;
using Fenbetec.Util.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Auth.Dominio.ViewModels;
using Fenbetec.Dominio.Util;
using Fenbetec.Util;
using Fenbetec.Dominio.ViewModels;
using Fenbetec.Api.Filters;

namespace Pelnerex.LorlaTec.Api.Controllers.IAS
{
    public class MinhaInformacaoController : Fenbetec.Api.Controllers.BaseFenbetecController
    {
        /// <summary>
        /// Copied once from the current parameters, and a null value makes the constructor throw,
        /// so every action can assume it is set.
        /// </summary>
        private readonly string _appToken;
        private readonly string _urlIas;
        private readonly IProxy _proxy;

        public MinhaInformacaoController(IProxy proxy)
        {
            _appToken = ServicoParametro.ParametrosAtuais.AppToken;
            _urlIas = ServicoParametro.ParametrosAtuais.UrlAuth;
            _proxy = proxy;
            // These checks run after all three fields are assigned but before any action. A
            // missing AppToken or UrlAuth therefore stops the controller from being built, instead
            // of leaving a URL that starts with /api or an empty AppToken header.
            if (_appToken == null)
            {
                throw new Exception("App Token Inválido!");
            }

            if (_urlIas == null)
            {
                throw new Exception("URL do IAS Inválida!");
            }
        }

        public virtual System.Net.Http.HttpResponseMessage GetDefinicao()
        {
            try
            {
                IList<Retorno> erros;
                // Both headers are rebuilt on each call, and the Token value is read from the
                // current Request, so it always belongs to the caller of this request.
                WebHeaderCollection header = new WebHeaderCollection() { { "Token", ServicoAuth.GetStringToken(Request) }, { "AppToken", _appToken } };
                // Unlike Get, this action has no Autorizacao attribute, yet it still forwards
                // whatever token the request carries.
                var definicao = _proxy.Get<JObject>(_urlIas + "/api/MinhaInformacao/GetDefinicao", TipoRequisicaoProxy.MesmoUsuarioAntigo, TipoRetornoProxy.Nulo, out erros, header);
                if (definicao == null)
                    return Http400(erros);

                return Http200(definicao);
            }
            catch (Exception ex)
            {
                return Http500(new { erros = new string[] { ex.Message } });
            }
        }

        [Autorizacao]
        public virtual System.Net.Http.HttpResponseMessage Get()
        {
            try
            {
                IList<Retorno> erros;
                WebHeaderCollection header = new WebHeaderCollection() { { "Token", ServicoAuth.GetStringToken(Request) }, { "AppToken", _appToken } };
                var result = _proxy.Get<MinhaInformacaoViewModel>(_urlIas + "/api/MinhaInformacao/Get", TipoRequisicaoProxy.MesmoUsuarioAntigo, TipoRetornoProxy.Nulo, out erros, header);
                if (result == null)
                    return Http400(erros);

                return Http200(result);
            }
            catch (Exception ex)
            {
                return Http500(new { erros = new string[] { ex.Message } });
            }
        }

        [HttpPost()]
        public virtual System.Net.Http.HttpResponseMessage UploadImagem()
        {
            try
            {
                // Collects the uploaded files from the current HttpContext rather than from the
                // Web API Request, and copies them into a list that becomes the body of the
                // proxied post.
                List<HttpPostedFile> files =
                    new List<HttpPostedFile>(HttpContext.Current.Request.Files.UploadFiles());

                IList<Retorno> erros;
                WebHeaderCollection header = new WebHeaderCollection() { { "Token", ServicoAuth.GetStringToken(Request) }, { "AppToken", _appToken } };
                var imagem = _proxy.Post<JObject>(_urlIas + "/api/MinhaInformacao/UploadImagem/", TipoRequisicaoProxy.MesmoUsuarioAntigo, TipoRetornoProxy.Nulo, files, out erros, header, TipoSerializacao.FormUrlEncoded);
                if (imagem == null)
                    return Http400(erros);

                return Http200(imagem);
            }
            catch (Exception ex)
            {
                return Http500(new { erros = new string[] { ex.Message } });
            }
        }

        [HttpPost()]
        public virtual System.Net.Http.HttpResponseMessage RemoverImagem([FromBody] string[] files)
        {
            try
            {
                IList<Retorno> erros;
                WebHeaderCollection header = new WebHeaderCollection() { { "Token", ServicoAuth.GetStringToken(Request) }, { "AppToken", _appToken } };
                // The array is wrapped in an anonymous object so that the serialized body carries
                // it under a property named files.
                var imagem = _proxy.Post<JObject>(_urlIas + "/api/MinhaInformacao/RemoverImagem/", TipoRequisicaoProxy.MesmoUsuarioAntigo, TipoRetornoProxy.Nulo, new { files }, out erros, header, TipoSerializacao.FormUrlEncoded);
                if (imagem == null)
                    return Http400(erros);

                return Http200(imagem);
            }
            catch (Exception ex)
            {
                return Http500(new { erros = new string[] { ex.Message } });
            }
        }

        [Fenbetec.Api.Filters.Autorizacao]
        public HttpResponseMessage Put([FromBody] MinhaInformacaoViewModel entidade)
        {
            try
            {
                IList<Retorno> erros;
                WebHeaderCollection header = new WebHeaderCollection() { { "Token", ServicoAuth.GetStringToken(Request) }, { "AppToken", _appToken } };
                // The whole view model is sent as the body of a PUT to the collection route, with
                // no id segment in the URL.
                var result = _proxy.Put<MinhaInformacaoViewModel>(_urlIas + "/api/MinhaInformacao/", TipoRequisicaoProxy.MesmoUsuarioAntigo, TipoRetornoProxy.Nulo, entidade, out erros, header, TipoSerializacao.FormUrlEncoded);
                if (result == null)
                    return Http400(erros);

                return Http200(result);
            }
            catch (Exception ex)
            {
                return Http500(new { erros = new string[] { ex.Message } });
            }
        }
    }
}
