/*
 * Provides only the inherited ServicoCrud operations for GrupoServico, passing the repository
 * helper to the base.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoGrupoServico : ServicoCrud<GrupoServico>
    {
        public ServicoGrupoServico(IRepositorioHelper repositorioHelper) : base(repositorioHelper) { }        
    }
}
