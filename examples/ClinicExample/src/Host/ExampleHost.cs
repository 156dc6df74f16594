using Pelnerex.SharedKernel.DependencyInjector;
using Pelnerex.SharedKernel.Domain.Model.Interfaces;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Proxies;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Proxies;
using Pelnerex.SharedKernel.NHibernate.Repositories;
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

namespace ClinicExample.Host
{
    /// <summary>
    /// Starts the stack as a host would: settings from appsettings.json, Kernel.StartKernel and the
    /// bindings a host supplies (token generator and provider, e-mail and SMS proxies).
    /// </summary>
    public static class ExampleHost
    {
        public static AppSettings LoadSettings(string path = null)
        {
            path ??= Path.Combine(AppContext.BaseDirectory, "appsettings.json");
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
            options.Converters.Add(new JsonStringEnumConverter());
            return JsonSerializer.Deserialize<AppSettings>(File.ReadAllText(path), options);
        }

        /// <summary>
        /// Binds everything before the first Get (the container locks then).
        /// </summary>
        public static TokenProvider Start(AppSettings appSettings)
        {
            var tokenProvider = new TokenProvider(appSettings);
            Kernel.StartKernel(appSettings);
            Kernel.BindInstance<ITokenProvider>(tokenProvider);
            Kernel.Bind<ITokenGenerator, TokenGenerator>();
            Kernel.Bind<IProxyEmail, ProxyEmail>();
            Kernel.Bind<IProxySms, ProxySms>();
            return tokenProvider;
        }

        /// <summary>
        /// The app token: this app with no user, signed with the settings' secret.
        /// </summary>
        public static string NewAppToken(AppSettings appSettings) =>
            new TokenGenerator().GerarTokenString(new Pelnerex.SharedKernel.Domain.Model.Dtos.Token(appSettings.Id, 3600), appSettings.Secret);

        /// <summary>
        /// An empty database whose tables come from the mappings of domainAssembly, plus the SQL files.
        /// </summary>
        public static async Task BuildDatabase(TokenProvider tokenProvider, string dataBase, string domainAssembly, params string[] sqlFiles)
        {
            var connection = tokenProvider.NewConnection(dataBase, domainAssembly);
            await CreateDatabase.CreateEmpty(dataBase, connection);
            SchemaBuilder.Create(connection, sqlFiles);
        }

        public static async Task DropDatabase(TokenProvider tokenProvider, string dataBase)
        {
            await CreateDatabase.Drop(dataBase, tokenProvider.NewConnection(dataBase, null));
        }
    }
}
