/*
 * Manages a user's favourites per app deploy. Validation rejects another favourite with the same
 * user, app deploy and Estado. Insert and merge both run validation, then clear the default flag
 * on the user's other favourites for that app when the saved one is a default, then call the base
 * save. Two lookups, one by app deploy id and one by app token, turn a user's favourites for one
 * app into view models.
 */
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.ViewModels;
using System;
using System.Collections.Generic;
using System.Net;

namespace Fenbetec.Auth.Dominio.Servicos
{
    public class ServicoFavorito : ServicoCrud<Favorito>
    {
        public ServicoFavorito(IRepositorioHelper repositorioHelper) : base(repositorioHelper) { }


        public override bool Valida(Favorito entidade)
        {
            // Status 422 is attached together with a message key rather than display text.
            if (Consulta(x => x.Usuario.Id == entidade.Usuario.Id && x.AppDeploy.Id == entidade.AppDeploy.Id && x.Estado == entidade.Estado && x.Id != entidade.Id).Count > 0)
                Mensagens.Add(new Exception("main.favorito.ja.cadastrado"), (HttpStatusCode)422);

            return base.Valida(entidade);
        }


        public override bool Inclui(Favorito entidade, string loginUsuario)
        {
            if (!Validacoes(entidade))
                return false;

            ValidarFavoritoPadrao(entidade, loginUsuario);
            return base.Inclui(entidade, loginUsuario);
        }

        public override Favorito Merge(Favorito entidade, string loginUsuario)
        {
            if (!Validacoes(entidade))
                return null;

            ValidarFavoritoPadrao(entidade, loginUsuario);
            return base.Merge(entidade, loginUsuario);
        }

        private void ValidarFavoritoPadrao(Favorito entidade, string loginUsuario)
        {
            // The other defaults are cleared only when the saved favourite is itself a default.
            if (!entidade.Padrao)
                return;

            var favoritos = Consulta(x => x.Usuario.Id == entidade.Usuario.Id && x.AppDeploy.Id == entidade.AppDeploy.Id && x.Id != entidade.Id && x.Padrao);
            foreach (var padrao in favoritos)
            {
                padrao.Padrao = false;
                // Each cleared favourite goes through this class's own Merge, which validates it
                // again and re-enters ValidarFavoritoPadrao. There it returns at once, because
                // Padrao is now false.
                Merge(padrao, loginUsuario);
            }
        }


        /// <summary>
        /// Consulta os favoritos pelo app de deploy
        /// </summary>
        public IList<FavoritoViewModel> RetornarFavoritosApp(long usuarioid, long appDeployId)
        {
            var favoritos = new List<FavoritoViewModel>();
            // Gives an empty list when the user has no favourites for that app. The app token
            // overload below does the same, matching AppDeploy.AppToken instead of the id.
            foreach (var favoritoApp in Consulta(x => x.Usuario.Id == usuarioid && x.AppDeploy.Id == appDeployId))
            {
                favoritos.Add(new FavoritoViewModel(favoritoApp));
            }

            return favoritos;
        }

        public IList<FavoritoViewModel> RetornarFavoritosApp(long usuarioid, string appToken)
        {
            var favoritos = new List<FavoritoViewModel>();
            foreach (var favoritoApp in Consulta(x => x.Usuario.Id == usuarioid && x.AppDeploy.AppToken == appToken))
            {
                favoritos.Add(new FavoritoViewModel(favoritoApp));
            }

            return favoritos;
        }
    }

}
