/*
 * Answers CORS preflight OPTIONS requests before the action runs. For OPTIONS it writes no-cache
 * and the allowed methods and headers, then ends the response so the action never executes. Any
 * other method goes straight on to the base filter.
 */
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Results;
using System.Web.Http.Filters;

namespace Pelnerex.LorlaTec.Api.Filtros
{
    public class Options: ActionFilterAttribute
    {
        public override void OnActionExecuting(HttpActionContext actionContext)
        {            
            if (HttpContext.Current.Request.HttpMethod == "OPTIONS")
            {
                HttpContext.Current.Response.AddHeader("Cache-Control", "no-cache");
                HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "GET, POST, DELETE");
                HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Accept");
                // HttpResponse.End stops the request here, so the following base call is only
                // reached for methods other than OPTIONS.
                HttpContext.Current.Response.End();
            }

            base.OnActionExecuting(actionContext);
        }
    }
}
