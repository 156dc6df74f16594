using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using System.Threading.Tasks;

namespace ClinicExample.Host
{
    /// <summary>
    /// What a host hands in as ITokenProvider: the current token string (the app token, then the
    /// user's JWT), decoded into Token as a host reads its request header; the connections come from
    /// the settings.
    /// </summary>
    public class TokenProvider : ITokenProvider
    {
        public const string AuthDomainAssembly = "Pelnerex.SharedKernel.Auth.Domain.Model";

        private readonly AppSettings _appSettings;

        public TokenProvider(AppSettings appSettings)
        {
            _appSettings = appSettings;
        }

        public string TokenString { get; set; }

        public Task<Token> GetToken()
        {
            return Task.FromResult(string.IsNullOrEmpty(TokenString) ? null : TokenGenerator.Decode<Token>(TokenString, _appSettings.Secret));
        }

        public Connection GetConnection(Token token) => NewConnection(token?.Context, token?.DomainAssembly);

        public Connection GetConnectionAuth() => NewConnection(_appSettings.ConnectionSettings.AuthDataBase, AuthDomainAssembly);

        public Connection NewConnection(string dataBase, string domainAssembly)
        {
            var settings = _appSettings.ConnectionSettings;
            return new Connection
            {
                Server = settings.Server,
                Port = settings.Port,
                User = settings.User,
                Password = settings.Password,
                Database = dataBase,
                DomainAssembly = domainAssembly
            };
        }
    }
}
