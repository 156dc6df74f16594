/*
 * Forwards contract OData queries to the IAS service, narrowed to the contracts carried in the
 * caller's token. GetOData builds headers from the request's token and the app token, adds an id
 * filter to the request's own query parameters and calls the proxy. A null proxy result becomes a
 * 400 carrying the proxy's messages, and any other result becomes a 200. Any exception becomes a
 * 500.
 */
using System;
using System.Data.OleDb;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.OData.Query;
using Fenbetec.Api.Auth;
using Fenbetec.Api.Controllers;
using Fenbetec.Api.Filters;
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Auth.Dominio.ViewModels;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Util;
using Fenbetec.Dominio.ViewModels;
using Microsoft.SqlServer.Server;
using Newtonsoft.Json.Linq;

namespace Pelnerex.LorlaTec.Api.Controllers.IAS
{
    public class ContratoController : BaseWebApiProxyController<Contrato>
    {
        public ContratoController(ServicoConsulta<Contrato> servico, IProxy proxy) : base(servico, proxy)
        {
        }

        public override HttpResponseMessage GetOData(ODataQueryOptions<Contrato> queryOptions)
        {
            try
            {                
                // Headers
                var headers = new WebHeaderCollection
                              {
                                  { "Token", ServicoAuth.GetStringToken(Request) },
                                  { "AppToken", AppToken }
                              };



                //recuperar o token do usuário logado através do token enviado na requisição
                var token = ServicoAuth.RecuperarToken(Request);
                // The request's query parameters are passed through with an "id" filter built from
                // token.Contratos, so the IAS query is limited to the contracts linked to the
                // logged-in user.
                var filters = Fenbetec.Api.Tools.ProxyTools.AddOrAppendFilter(Fenbetec.Api.Tools.ProxyTools.GetParams(Request), "id",
                                                                 token.Contratos);



                
                var resposta = Proxy.Get<ResultOData<Contrato>>($"{UrlIas}/api/{typeof(Contrato).Name}/GetOData",
                                                           TipoRequisicaoProxy.DoIAS,
                                                           TipoRetornoProxy.Objeto,
                                                           out var retornos,
                                                           headers,
                                                           filters);

                // A null result means the proxy call failed, and retornos holds the messages sent
                // back with the 400.
                return resposta == null ? Http400(retornos) : Http200(resposta); 
            }
            catch (Exception e)
            {
                // Only the exception message is returned, wrapped in an erros array so it matches
                // the shape of the other error replies.
                return Http500(new { erros = new[] { e.Message } });
            }
        }
    }
}
