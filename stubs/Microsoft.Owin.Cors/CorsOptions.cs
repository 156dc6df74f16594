// Stand-in for Microsoft.Owin.Cors (not served): CorsOptions.AllowAll (any origin, method and
// header, with credentials) and UseCors, which answers preflight requests and marks the answers
// of cross-origin requests.
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Owin.Cors;

namespace Microsoft.Owin.Cors
{
    public class CorsOptions
    {
        /// <summary>
        /// AllowAll here only sets SupportsCredentials, and this stub keeps no policy object,
        /// unlike Microsoft.Owin.Cors, whose CorsOptions carries a PolicyProvider with a policy
        /// allowing any origin, header and method.
        /// </summary>
        public static CorsOptions AllowAll => new CorsOptions { SupportsCredentials = true };

        public bool SupportsCredentials { get; set; }
    }

    public class CorsMessageHandler : DelegatingHandler
    {
        private readonly CorsOptions _options;

        public CorsMessageHandler(CorsOptions options)
        {
            _options = options;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (!request.Headers.TryGetValues("Origin", out var origens))
                return await base.SendAsync(request, cancellationToken);

            var origem = origens.First();
            HttpResponseMessage resposta;
            if (request.Method == HttpMethod.Options && request.Headers.TryGetValues("Access-Control-Request-Method", out var metodos))
            {
                resposta = request.CreateResponse(HttpStatusCode.OK);
                resposta.Headers.Add("Access-Control-Allow-Methods", metodos);
                if (request.Headers.TryGetValues("Access-Control-Request-Headers", out var cabecalhos))
                    resposta.Headers.Add("Access-Control-Allow-Headers", cabecalhos);
            }
            else
            {
                resposta = await base.SendAsync(request, cancellationToken);
            }

            resposta.Headers.Add("Access-Control-Allow-Origin", _options.SupportsCredentials ? origem : "*");
            if (_options.SupportsCredentials)
                resposta.Headers.Add("Access-Control-Allow-Credentials", "true");
            return resposta;
        }
    }
}

namespace Owin
{
    public static class CorsExtensions
    {
        public static IAppBuilder UseCors(this IAppBuilder app, CorsOptions options) => app.Use(new CorsMessageHandler(options));
    }
}
