/*
 * Exposes CentroCusto entities through the inherited ServicoCrud operations with no overrides; the
 * constructor only forwards the repository helper.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoCentroCusto : ServicoCrud<CentroCusto>
    {
        #region Construtores
        public ServicoCentroCusto(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {
        }
        #endregion
    }
}
