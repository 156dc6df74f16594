// Stand-in for Microsoft.AspNet.WebApi.Owin's UseWebApi (not served): a catch-all System.Web route
// under the builder's path hands each request to an HttpServer over the configuration. The first
// message handler drops the System.Web route data, so the configuration's own routes pick the
// controller and action.
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Web.Http.Hosting;
using System.Web.Http.WebHost;
using System.Web.Routing;

namespace Owin
{
    public static class WebApiAppBuilderExtensions
    {
        public static IAppBuilder UseWebApi(this IAppBuilder app, HttpConfiguration configuration)
        {
            var builder = (AppBuilder)app;
            configuration.MessageHandlers.Insert(0, new DescartaRotaSystemWeb());
            for (var i = 0; i < builder.Handlers.Count; i++)
                configuration.MessageHandlers.Insert(i + 1, builder.Handlers[i]);

            var server = new HttpServer(configuration);
            var prefixo = builder.PathBase.Trim('/');
            var url = (prefixo.Length == 0 ? "" : prefixo + "/") + "{*owinpath}";
            RouteTable.Routes.Add(new Route(url, new WebApiRouteHandler(server)));
            return app;
        }

        private class WebApiRouteHandler : IRouteHandler
        {
            private readonly HttpServer _server;

            public WebApiRouteHandler(HttpServer server)
            {
                _server = server;
            }

            public IHttpHandler GetHttpHandler(RequestContext requestContext) => new HttpControllerHandler(requestContext.RouteData, _server);
        }

        private class DescartaRotaSystemWeb : DelegatingHandler
        {
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                var contexto = request.GetRequestContext();
                if (contexto != null) contexto.RouteData = null;
                request.Properties.Remove(HttpPropertyKeys.HttpRouteDataKey);
                return base.SendAsync(request, cancellationToken);
            }
        }
    }
}
