/*
 * Serves PrestadorGrupoServico through ServicoConsulta rather than ServicoCrud, adding no members
 * beyond the constructor that forwards the repository helper.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoPrestadorGrupoServico : ServicoConsulta<PrestadorGrupoServico>
    {
        public ServicoPrestadorGrupoServico(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {
        }
    }
}
