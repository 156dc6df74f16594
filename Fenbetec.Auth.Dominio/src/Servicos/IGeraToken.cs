using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Auth.Dominio.ViewModels;

namespace Fenbetec.Auth.Dominio.Servicos
{
    /// <summary>Interface IGeraToken</summary>
    public interface IGeraToken
    {
        /// <summary>Gera o token string.</summary>
        /// <param name="usuario">The usuario.</param>
        /// <param name="usuarioPerfil">The usuario perfil.</param>
        /// <param name="loginResult">The login result.</param>
        /// <returns>Uma string.</returns>
        string GerarTokenString(Usuario usuario, UsuarioPerfil usuarioPerfil, LoginResult loginResult);
        /// <summary>Gera o secret.</summary>
        /// <returns>Uma string.</returns>
        string GerarSecret();
    }
}
