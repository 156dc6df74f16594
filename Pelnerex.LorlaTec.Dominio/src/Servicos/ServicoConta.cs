/*
 * Gives Conta entities the inherited ServicoCrud behavior unchanged; the constructor only passes
 * the repository helper to the base.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoConta : ServicoCrud<Conta>
    {
        #region Construtores
        public ServicoConta(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {
        }
        #endregion
    }
}
