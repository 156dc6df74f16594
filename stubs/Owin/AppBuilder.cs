// Stand-in for Owin (not served): IAppBuilder and the one builder a Global.asax hands to an OWIN
// Startup (new Startup().Configuration(new AppBuilder())). Middleware given to Use are Web API
// message handlers; UseWebApi puts them in front of the configuration's pipeline.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace Owin
{
    public interface IAppBuilder
    {
        IDictionary<string, object> Properties { get; }
        IAppBuilder Use(object middleware, params object[] args);
    }

    public class AppBuilder : IAppBuilder
    {
        public AppBuilder(string pathBase = "")
        {
            PathBase = pathBase;
        }

        /// <summary>The path under the application that this builder's branch serves ("" for all of it).</summary>
        public string PathBase { get; }

        public IList<DelegatingHandler> Handlers { get; } = new List<DelegatingHandler>();

        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();

        public IAppBuilder Use(object middleware, params object[] args)
        {
            if (!(middleware is DelegatingHandler handler))
                throw new NotSupportedException("Only Web API message handlers can be used as middleware here.");
            Handlers.Add(handler);
            return this;
        }
    }

    public static class MapExtensions
    {
        /// <summary>A branch for the requests under pathMatch, configured by configuration.</summary>
        public static IAppBuilder Map(this IAppBuilder app, string pathMatch, Action<IAppBuilder> configuration)
        {
            var branch = new AppBuilder(((AppBuilder)app).PathBase.TrimEnd('/') + "/" + pathMatch.Trim('/'));
            configuration(branch);
            return app;
        }
    }
}
