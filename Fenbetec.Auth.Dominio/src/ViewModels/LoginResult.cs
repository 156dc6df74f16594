/*
 * Result of a login. It holds the token and the user's id, login and name, a LoginStatus, a theme
 * and an image, contracts as ContratoViewModel entries, translations and favorites. None of the
 * lists is initialized, so each stays null until the producer assigns it.
 */
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Auth.Dominio.ObjetosValor;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.ViewModels;
using System.Collections.Generic;

namespace Fenbetec.Auth.Dominio.ViewModels
{
    public class LoginResult
    {
        public string Token { get; set; }
        public string Login { get; set; }
        public long UsuarioId { get; set; }
        public string UsuarioNome { get; set; }
        public string Tema { get; set; }
        public LoginStatus Status { get; set; }
        public IList<ContratoViewModel> Contratos { get; set; }
        public string Imagem { get; set; }
        public IList<Traducao> Traducao { get; set; }
        public IList<FavoritoViewModel> Favoritos { get; set; }
    }
}
