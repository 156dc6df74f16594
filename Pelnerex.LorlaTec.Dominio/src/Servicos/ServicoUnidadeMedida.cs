/*
 * Exposes UnidadeMedida entities through the inherited ServicoCrud operations with no overrides;
 * the constructor just passes the repository helper to the base.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoUnidadeMedida : ServicoCrud<UnidadeMedida>
    {
        #region Construtores
        public ServicoUnidadeMedida(IRepositorioHelper repositorioHelper)
            : base(repositorioHelper)
        {
        }
        #endregion
    }
}
