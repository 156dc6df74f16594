/*
 * Adapts the domain token-generation interface: token strings come from the shared ServicoAuth
 * helper, and secrets are random GUID text.
 */
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Auth.Dominio.Util;
using Fenbetec.Auth.Dominio.ViewModels;
using System;

namespace Fenbetec.Api.Auth
{
    public class GeraToken : Fenbetec.Auth.Dominio.Servicos.IGeraToken
    {
        public string GerarTokenString(Usuario usuario, UsuarioPerfil usuarioPerfil, LoginResult loginResult)
        {
            return ServicoAuth.GerarTokenString(usuario, usuarioPerfil, loginResult);
        }
        public string GerarSecret()
        {
            // The "N" format gives 32 hex digits with no hyphens, and the first 20 are kept, so
            // each secret is 20 hex characters.
            return Guid.NewGuid().ToString("N").Substring(0, 20);
        }
    }
}
