/*
 * CRUD controller that sends every read and write for T to the remote auth service through IProxy,
 * instead of the local ServicoCrud. Each action builds the same two headers, the caller's raw
 * token and the configured app token, then calls "{UrlIas}/api/{T's type name}/" with the verb
 * matching the action. Reads that get a null reply answer 400, while writes answer 422, both
 * carrying the proxy's error list. Any exception becomes 500 with { Message = [text] }. The Token
 * property is never set here, and New, Get() and GetValueMapper still use the local service.
 */
using Fenbetec.Api.Filters;
using Fenbetec.Api.Tools;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.ViewModels;
using Fenbetec.Dominio.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Fenbetec.Api.Auth;


namespace Fenbetec.Api.Controllers
{
    public class BaseWebApiProxyCrudController<T> : BaseWebApiCrudController<T> where T : Dominio.Entidades.EntidadeBase, IAggregateRoot, new()
    {
        protected readonly string AppToken;
        protected readonly string UrlIas;
        protected readonly IProxy Proxy;
        
        /// <summary>
        /// The base CRUD constructor runs first. After it, a null app token or auth URL in the
        /// current parameters makes construction throw.
        /// </summary>
        protected BaseWebApiProxyCrudController(ServicoCrud<T> servico, Dominio.Util.IProxy proxy) : base(servico)
        {
            AppToken = ServicoParametro.ParametrosAtuais.AppToken;
            UrlIas = ServicoParametro.ParametrosAtuais.UrlAuth;
            Proxy = proxy;

            if (AppToken == null)
                throw new Exception("App Token Inválido!");

            if (UrlIas == null)
                throw new Exception("URL do IAS Inválida!");
        }

       
        public override HttpResponseMessage GetDefinicao()
        {
            try
            {
                var headers = new WebHeaderCollection
                {
                    { "Token", ServicoAuth.GetStringToken(Request) },
                    { "AppToken", AppToken }
                };

                // Same remote call as in the read-only proxy controller: for Pedido the address is
                // "{UrlIas}/api/Pedido/GetDefinicao", and a null reply answers 400.
                var retorno = Proxy.Get<JObject>(UrlIas + "/api/" + typeof(T).Name + "/GetDefinicao", TipoRequisicaoProxy.Default, TipoRetornoProxy.Default, out IList<Retorno> erros, headers);

                if (retorno == null)
                    return Http400(erros);

                return Http200(retorno);
            }
            catch (Exception e)
            {
                return Http500(new { Message = new[] { e.Message } });
            }
        }

        [Autorizacao]
        public override HttpResponseMessage GetOData(System.Web.Http.OData.Query.ODataQueryOptions<T> queryOptions)
        {
            try
            {
                var headers = new WebHeaderCollection()
                {
                    { "Token", ServicoAuth.GetStringToken(Request) },
                    { "AppToken", AppToken }
                };

                var parms = ProxyTools.GetParams(Request);

                // The reply is read as a typed ResultOData<T> rather than a JObject, so it is
                // deserialized into T items before being returned. The OData options are not used;
                // the request's parameters from ProxyTools.GetParams are forwarded instead.
                var retorno = Proxy.Get<ResultOData<T>>(UrlIas + "/api/" + typeof(T).Name + "/GetOData", TipoRequisicaoProxy.Default, TipoRetornoProxy.Default, out IList<Retorno> erros, headers, parms);

                if (retorno == null)
                    return Http400(erros);

                return Http200(retorno);
            }
            catch (Exception e)
            {
                return Http500(new { Message = new[] { e.Message } });
            }
        }

        [Autorizacao]
        public override HttpResponseMessage Get(long id)
        {
            try
            {
                var headers = new WebHeaderCollection()
                {
                    { "Token", ServicoAuth.GetStringToken(Request) },
                    { "AppToken", AppToken }
                };

                // For id 42 on Pedido this calls "{UrlIas}/api/Pedido/42", with no trailing slash,
                // unlike the write addresses below.
                var entidade = Proxy.Get<T>(UrlIas + "/api/" + typeof(T).Name + "/" + id, TipoRequisicaoProxy.Default, TipoRetornoProxy.Default, out IList<Retorno> erros, headers);

                if (entidade == null)
                    return Http400(erros);

                return Http200(entidade);
            }
            catch (Exception e)
            {
                return Http500(new { Message = new[] { e.Message } });
            }
        }

        [Autorizacao]
        public override HttpResponseMessage Post([FromBody]T entidade)
        {
            try
            {
                var headers = new WebHeaderCollection()
                {
                    { "Token", ServicoAuth.GetStringToken(Request) },
                    { "AppToken", AppToken }
                };

                // The entity goes to "{UrlIas}/api/Pedido/" with a trailing slash. The remote
                // service's copy, not the posted object, is returned. A null reply gives 422.
                var entidadeInserida = Proxy.Post<T>(UrlIas + "/api/" + typeof(T).Name + "/", TipoRequisicaoProxy.Default, TipoRetornoProxy.Default, entidade, out IList<Retorno> erros, headers);
                if (entidadeInserida == null)
                    return Http422(erros);

                return Http200(entidadeInserida);
            }
            catch (Exception e)
            {
                return Http500(new { Message = new[] { e.Message } });
            }

        }

        [Autorizacao]
        public override HttpResponseMessage Put([FromBody]T entidade)
        {
            try
            {
                var headers = new WebHeaderCollection()
                {
                    { "Token", ServicoAuth.GetStringToken(Request) },
                    { "AppToken", AppToken }
                };
                // Put uses the same address as Post and differs only in the HTTP verb, so the id
                // must travel inside the entity body.
                var entidadeEditada = Proxy.Put<T>(UrlIas + "/api/" + typeof(T).Name + "/", TipoRequisicaoProxy.Default, TipoRetornoProxy.Default, entidade, out IList<Retorno> erros, headers);
                if (entidadeEditada == null)
                    return Http422(erros);

                return Http200(entidadeEditada);
            }
            catch (Exception e)
            {
                return Http500(new { Message = new[] { e.Message } });
            }

        }

        [Autorizacao]
        public override HttpResponseMessage Patch([FromBody]JObject entidade)
        {
            try
            {
                var headers = new WebHeaderCollection()
                {
                    { "Token", ServicoAuth.GetStringToken(Request) },
                    { "AppToken", AppToken }
                };

                // The JObject is forwarded as received, so the remote service sees exactly the
                // fields the client sent. The reply is read as a full T.
                var entidadeModificada = Proxy.Patch<T>(UrlIas + "/api/" + typeof(T).Name + "/", TipoRequisicaoProxy.Default, TipoRetornoProxy.Default, entidade, out IList<Retorno> erros, headers);
                if (entidadeModificada == null)
                    return Http422(erros);

                return Http200(entidadeModificada);
            }
            catch (Exception e)
            {
                return Http500(new { Message = new[] { e.Message } });
            }
        }

        [Autorizacao]
        public override HttpResponseMessage Delete(long id)
        {
            try
            {
                var headers = new WebHeaderCollection()
                {
                    { "Token", ServicoAuth.GetStringToken(Request) },
                    { "AppToken", AppToken }
                };

                // For id 42 on Pedido this calls "{UrlIas}/api/Pedido/42/", with a trailing slash.
                // The entity the remote service returns is echoed with 200, and null gives 422
                // with the errors.
                var entidade = Proxy.Delete<T>(UrlIas + "/api/" + typeof(T).Name + "/" + id + "/", TipoRequisicaoProxy.Default, TipoRetornoProxy.Default, out IList<Retorno> erros, headers);
               
                return entidade == null ? Http422(erros) : Http200(entidade);

            }
            catch (Exception e)
            {
                return Http500(new { Message = new[] { e.Message } });
            }
        }
    }
}
