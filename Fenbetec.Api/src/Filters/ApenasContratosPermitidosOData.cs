/*
 * Before the action runs, this filter reads the caller's token, the "queryOptions" action argument
 * and the request's query parameters, and builds an "id" filter from the token's contracts. If any
 * of these steps throws, for example because the token is missing or the action has no
 * "queryOptions" argument, the request is answered with 403 Forbidden.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using System.Web.Http.OData.Query;
using Fenbetec.Api.Tools;

namespace Fenbetec.Api.Filters
{
    public class ApenasContratosPermitidosOData : ActionFilterAttribute
    {
        /// <summary>
        /// Only one instance of this filter can apply to a given target.
        /// </summary>
        public override bool AllowMultiple => false;
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            try
            {
                var token = Auth.ServicoAuth.RecuperarToken(actionContext.Request);
                var queryOptions = (ODataQueryOptions)actionContext.ActionArguments["queryOptions"];
                Dictionary<string, string> requestParams = actionContext.Request.GetParams();

                requestParams.AddOrAppendFilter("id", token.Contratos);
            }
            catch (Exception)
            {
                // Setting a response here makes Web API skip the action and return this 403.
                actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.Forbidden, "Você não tem acesso a este recurso. Favor contatar seu administrador.");
            }
            base.OnActionExecuting(actionContext);
        }
    }
}
