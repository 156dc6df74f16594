/*
 * Copies the Id, Estado and Padrao of a Favorito entity into a plain object. The parameterless
 * constructor leaves those values at their defaults.
 */
using Fenbetec.Auth.Dominio.Entidades;

namespace Fenbetec.Dominio.ViewModels
{
    public class FavoritoViewModel
    {
        public long Id { get; set; }
        public string Estado { get; set; }
        public bool Padrao { get; set; }

        /// <summary>
        /// Reads favorito's members directly, so a null argument throws.
        /// </summary>
        public FavoritoViewModel(Favorito favorito)
        {
            Estado = favorito.Estado;
            Padrao = favorito.Padrao;
            Id = favorito.Id;
        }

        public FavoritoViewModel() { }
    }
}
