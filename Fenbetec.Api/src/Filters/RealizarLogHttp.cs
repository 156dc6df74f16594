/*
 * When the appSetting "geraLogHttp" is true, this filter records a LogHttp entry for the request.
 * The entry holds the HTTP verb, the controller, the action and the entity type name, each cut to
 * the maximum length declared for its LogHttp property. The entry is saved only for POST or PUT
 * calls that are not the New or GetOData actions and that carry a token. In that case the first
 * action argument is serialized and the user and contract are copied from the token. A save that
 * reports errors blocks the action with 400 Bad Request.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using Fenbetec.Api.Auth;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Ioc;

namespace Fenbetec.Api.Filters
{
    public class RealizarLogHttp : ActionFilterAttribute
    {
        /// <summary>
        /// This field must be set on the attribute whenever logging is enabled, because its
        /// FullName is read without a null check on the Type itself.
        /// </summary>
        public Type TipoEntidade;

        public override Task OnActionExecutingAsync(HttpActionContext actionContext, CancellationToken cancellationToken)
        {
            return base.OnActionExecutingAsync(actionContext, cancellationToken);
        }

        public override bool AllowMultiple => false;

        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            // A missing setting converts to false and leaves logging off, while a value that is
            // not a boolean string makes Convert.ToBoolean throw.
            if (Convert.ToBoolean(ConfigurationManager.AppSettings["geraLogHttp"]))
            {
                var log = new LogHttp
                {
                    TipoVerbo = LogHttp.DetectarVerbo(actionContext.Request.Method.Method)
                };

                var controleRota = actionContext.ControllerContext.RouteData.Route;

                // Each string is truncated to the maximum length that the validation tools report
                // for that LogHttp property, so the saved record fits its column.
                log.Controller =
                    (actionContext.ActionDescriptor.ControllerDescriptor.ControllerName + "Controller")?.Truncate(
                        ValidacoesTools.GetTamanhoMaximoDeString<LogHttp>(log, x => x.Controller));
                log.Acao = actionContext.ActionDescriptor.ActionName?.Truncate(
                    ValidacoesTools.GetTamanhoMaximoDeString<LogHttp>(log, x => x.Acao));
                log.TipoEntidade =
                    TipoEntidade.FullName?.Truncate(
                        ValidacoesTools.GetTamanhoMaximoDeString<LogHttp>(log, x => x.TipoEntidade));

                // Only write verbs are persisted. GET, DELETE and the New and GetOData actions are
                // built into a log object but never saved.
                if ((log.TipoVerbo == TipoVerbo.Post || log.TipoVerbo == TipoVerbo.Put) && log.Acao != "New" && log.Acao != "GetOData")
                {
                    var token = ServicoAuth.RecuperarToken(actionContext.Request);

                    if (token != null)
                    {
                        var parametroJson = actionContext.ActionArguments.FirstOrDefault();
                        // A default pair means the action has no arguments, and in that case
                        // Parametros stays unset.
                        if (!parametroJson.Equals(default(KeyValuePair<string, object>)))
                        {
                            log.Parametros = ServicoParametro.Serializar(parametroJson.Value);
                        }

                        log.UsuarioId = token.UsuarioId;
                        log.UsuarioNome = token.UsuarioNome;
                        log.ContratoId = token.ContratoId;

                        var servicoCrud = Ioc.Kernel.Get<ServicoCrud<LogHttp>>();
                        servicoCrud.Inclui(log, "Log de Requisicoes");

                        // A failed log write stops the request itself, returning the formatted
                        // validation messages as a 400.
                        if (servicoCrud.Mensagens.HasErro())
                            actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.BadRequest,
                                servicoCrud.Mensagens.Formatar());
                    }
                }
            }

            base.OnActionExecuting(actionContext);
        }
    }
}
