// Stand-in for Swashbuckle (classic; not served): EnableSwagger runs the configuration and keeps
// its values; neither the swagger document nor the UI is served.
using System;
using System.Collections.Generic;
using System.Web.Http;
using System.Web.Http.Description;

namespace Swashbuckle.Application
{
    public static class HttpConfigurationExtensions
    {
        /// <summary>
        /// httpConfig is left untouched here; Swashbuckle maps its swagger docs route on it.
        /// </summary>
        public static SwaggerEnabledConfiguration EnableSwagger(this HttpConfiguration httpConfig, Action<SwaggerDocsConfig> configure = null)
        {
            var config = new SwaggerDocsConfig();
            configure?.Invoke(config);
            return new SwaggerEnabledConfiguration(config);
        }
    }

    public class SwaggerDocsConfig
    {
        public string Version { get; private set; }
        public string Title { get; private set; }
        public Func<IEnumerable<ApiDescription>, ApiDescription> ConflictingActionsResolver { get; private set; }
        public IList<string> XmlCommentsPaths { get; } = new List<string>();

        public void SingleApiVersion(string version, string title)
        {
            Version = version;
            Title = title;
        }

        public void ResolveConflictingActions(Func<IEnumerable<ApiDescription>, ApiDescription> conflictingActionsResolver)
        {
            ConflictingActionsResolver = conflictingActionsResolver;
        }

        public void IncludeXmlComments(string filePath)
        {
            XmlCommentsPaths.Add(filePath);
        }
    }

    public class SwaggerEnabledConfiguration
    {
        public SwaggerEnabledConfiguration(SwaggerDocsConfig docsConfig)
        {
            DocsConfig = docsConfig;
        }

        public SwaggerDocsConfig DocsConfig { get; }

        /// <summary>
        /// Empty here; Swashbuckle maps the swagger-ui route in this call.
        /// </summary>
        public void EnableSwaggerUi()
        {
        }
    }
}
