/*
 * Read controller that forwards queries for T to the remote auth service instead of the local
 * service. Each overridden action sends the caller's raw token and the configured app token as
 * headers to "{UrlIas}/api/{T's type name}/..." through IProxy. A null reply becomes 400 with the
 * proxy's error list, and exceptions become 500 with the message wrapped as { Message = [text] }.
 * Actions not overridden here, such as New, Get() and GetValueMapper, still run against the local
 * service.
 */
using Fenbetec.Api.Auth;
using Fenbetec.Api.Filters;
using Fenbetec.Api.Tools;
using Fenbetec.Api.Util;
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
using System.Web.Http.OData.Query;

namespace Fenbetec.Api.Controllers
{
    public class BaseWebApiProxyController<T> : BaseWebApiController<T> where T : Dominio.Entidades.EntidadeBase, new()
    {
        protected readonly string AppToken;
        protected readonly string UrlIas;
        protected readonly IProxy Proxy;

        /// <summary>
        /// AppToken and UrlIas are read once, when the controller is built. If either is null,
        /// construction throws, so no action of the controller can run.
        /// </summary>
        protected BaseWebApiProxyController(ServicoConsulta<T> servico, IProxy proxy) : base(servico)
        {
            Proxy = proxy;
            AppToken = ServicoParametro.ParametrosAtuais.AppToken;
            UrlIas = ServicoParametro.ParametrosAtuais.UrlAuth;

            if (AppToken == null)
                throw new Exception("App Token Inválido!");

            if (UrlIas == null)
                throw new Exception("URL do IAS Inválida!");
        }
       
        public override HttpResponseMessage GetDefinicao()
        {
            try
            {
                var headers = new WebHeaderCollection()
                {
                    { "Token", ServicoAuth.GetStringToken(Request) },
                    { "AppToken", AppToken }
                };

                // For a type named Pedido, the address becomes "{UrlIas}/api/Pedido/GetDefinicao".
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
        public override HttpResponseMessage GetOData(ODataQueryOptions<T> queryOptions)
        {
            try
            {
                var headers = new WebHeaderCollection()
                {
                    { "Token", ServicoAuth.GetStringToken(Request) },
                    { "AppToken", AppToken }
                };

                // The incoming request's parameters are copied by ProxyTools.GetParams and passed
                // on to the remote call. The reply is returned as a plain JObject through Http200,
                // not through the OData serializer.
                var parms = ProxyTools.GetParams(Request);

                var retorno = Proxy.Get<JObject>(UrlIas + "/api/" + typeof(T).Name + "/GetOData", TipoRequisicaoProxy.Default, TipoRetornoProxy.Default, out IList<Retorno> erros, headers, parms);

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
                // The id is appended to the path, so id 42 for Pedido calls
                // "{UrlIas}/api/Pedido/42".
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
    }
}
