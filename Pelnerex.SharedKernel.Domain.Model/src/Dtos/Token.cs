using System;
using Pelnerex.SharedKernel.Domain.Model.Settings;

namespace Pelnerex.SharedKernel.Domain.Model.Dtos
{
    /// <summary>
    /// Claims of a signed token. Context names the tenant database; Exp is the expiry in Unix
    /// seconds (the JWT "exp" claim).
    /// </summary>
    public class Token
    {
        public Token()
        {
        }

        public Token(long appAuthId, int seconds)
        {
            AppAuthId = appAuthId;
            SetExpiration(seconds);
        }

        public Token(long appAuthId, long usuarioAuthId, long usuarioPerfilAuthId, long contratoAuthId, string login,
            string context, string domainAssembly, int seconds)
        {
            AppAuthId = appAuthId;
            UsuarioAuthId = usuarioAuthId;
            UsuarioPerfilAuthId = usuarioPerfilAuthId;
            ContratoAuthId = contratoAuthId;
            Login = login;
            Context = context;
            DomainAssembly = domainAssembly;
            SetExpiration(seconds);
        }

        public long AppAuthId { get; set; }
        public long UsuarioAuthId { get; set; }
        public long UsuarioPerfilAuthId { get; set; }
        public long ContratoAuthId { get; set; }
        public string Login { get; set; }
        public string Context { get; set; }
        public string DomainAssembly { get; set; }
        public long Exp { get; set; }

        /// <summary>
        /// A token of this app that carries no user: its reads are limited to its contract.
        /// </summary>
        public bool IsAppToken(AppSettings appSettings) => UsuarioAuthId == 0 && AppAuthId == appSettings.Id;

        private void SetExpiration(int seconds)
        {
            Exp = DateTimeOffset.UtcNow.AddSeconds(seconds).ToUnixTimeSeconds();
        }
    }
}
