// Stand-in for Microsoft.AspNet.WebApi.Owin's UseWebApi (not served): a catch-all System.Web route
// under the builder's path hands each request to an HttpServer over the configuration. The first
// message handler drops the System.Web route data and matches the configuration's own routes under
// the application's path, so they pick the controller and action.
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
            var prefixo = builder.PathBase.Trim('/');
            configuration.MessageHandlers.Insert(0, new DescartaRotaSystemWeb(configuration, prefixo));
            for (var i = 0; i < builder.Handlers.Count; i++)
                configuration.MessageHandlers.Insert(i + 1, builder.Handlers[i]);

            var server = new HttpServer(configuration);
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
            private readonly HttpConfiguration _configuration;
            private readonly string _prefixo;

            public DescartaRotaSystemWeb(HttpConfiguration configuration, string prefixo)
            {
                _configuration = configuration;
                _prefixo = prefixo;
            }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                var contexto = request.GetRequestContext();
                if (contexto != null) contexto.RouteData = null;
                request.Properties.Remove(HttpPropertyKeys.HttpRouteDataKey);

                // The configuration's routes match under the application's path (and the builder's branch), not
                // under "/", which is what its route collection would use
                var raiz = (HttpRuntime.AppDomainAppVirtualPath ?? "/").TrimEnd('/') + "/" + _prefixo;
                foreach (var rota in _configuration.Routes)
                {
                    var dados = rota.GetRouteData(raiz, request);
                    if (dados != null)
                    {
                        request.SetRouteData(dados);
                        break;
                    }
                }
                return base.SendAsync(request, cancellationToken);
            }
        }
    }
}
