/*
 * Generic read-side controller for an entity T, delegating to a ServicoConsulta<T>. Actions read
 * the caller's token from the request and hand it to the service, which applies it to lookups and
 * OData queries. Errors the service records in its Mensagens become 400 or 422 responses, and
 * thrown exceptions become 422 or 500 depending on the action. Derived CRUD and proxy controllers
 * replace or extend these actions.
 */
using Fenbetec.Api.Auth;
using Fenbetec.Api.Filters;
using Fenbetec.Api.Tools;
using Fenbetec.Api.Util;
using Fenbetec.Auth.Dominio.ViewModels;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.OData.Query;

namespace Fenbetec.Api.Controllers
{
    public class BaseWebApiController<T> : BaseFenbetecController where T : Dominio.Entidades.EntidadeBase, new()
    {

        #region Dependecias

        protected ServicoConsulta<T> Servico { get; set; }

        /// <summary>
        /// Set from the request at the start of GetOData and of the derived write actions. Get(id)
        /// uses a local token instead and leaves this property unset.
        /// </summary>
        protected Token Token { get; set; }
        #endregion

        #region Construtor

        public BaseWebApiController(ServicoConsulta<T> servico)
        {
            Servico = servico;
        }
        #endregion

        #region Get

        /// <summary>
        /// Returns the validation rules and the JSON shape of T in one object. Any exception turns
        /// into a 422 carrying only its message.
        /// </summary>
        public virtual HttpResponseMessage GetDefinicao()
        {
            try
            {
                return Http200(new
                {
                    rules = ServicoDefinicao.ExportarRegrasValidacao<T>(),
                    json = ServicoDefinicao.ConverterEntidadeParaJson<T>()
                });
            }
            catch (Exception e)
            {
                return Http422(e.Message);
            }
        }

        [Autorizacao]
        public virtual HttpResponseMessage New()
        {
            try
            {
                var result = Servico.Defaults<T>();
                return Http200(result);
            }
            catch (Exception e)
            {
                return Http422(e.Message);
            }
        }

        [Autorizacao]
        public virtual HttpResponseMessage GetOData(ODataQueryOptions<T> queryOptions)
        {
            try
            {
                Token = ServicoAuth.RecuperarToken(Request);
                // Steps run in order: the OData options are split into query-string parts, the
                // service rewrites those parts using the token, and only then is the query run.
                // Skipping the rewrite would run the client's query exactly as sent.
                var queryStringParts = ODataParse.RetonaQueryStringParts(queryOptions);
                var queryStringModificada = Servico.ParseQueryStringPartsFromToken(queryStringParts, Token);
                var retorno = Servico.ConsultaOData(queryStringModificada, Token);
                // The service records failures in Mensagens instead of throwing, so they must be
                // checked after the query. When there are errors they win over any result.
                if (Servico.Mensagens.HasErro())
                    return Http400(Servico.Mensagens);
                return Http200OData(retorno);
            }
            catch (Exception e)
            {
                return Http500(e.Message);
            }
        }

        [Autorizacao]
        public virtual IEnumerable<T> Get()
        {
            // This action has no try/catch, so exceptions are left to Web API.
            return Servico.Consulta();
        }

        [Autorizacao]
        public virtual HttpResponseMessage Get(long id)
        {
            try
            {
                var token = ServicoAuth.RecuperarToken(Request);
                // A null entity means the service refused or found nothing, and its messages are
                // returned as 422.
                var entidade = Servico.Retorna(id, token);
                if (entidade != null)
                    return Http200(entidade);
                return Http422(Servico.Mensagens);
            }
            catch (Exception e)
            {
                return Http500(e.Message);
            }
        }
        #endregion


        [Autorizacao]
        public virtual HttpResponseMessage GetValueMapper(long value, string order)
        {
            try
            {
                return Http200(Servico.GetValueMapper(value, order));
            }
            catch (Exception e)
            {
                // Unlike the other actions, the whole exception object is sent back, not just its
                // message.
                return Http422(e);
            }
        }
    }
}
