/*
 * Serves ProcedimentoExecutado through the ServicoConsulta base, with no members of its own beyond
 * passing the repository helper up.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;

using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoProcedimentoExecutado : ServicoConsulta<ProcedimentoExecutado>
    {
        public ServicoProcedimentoExecutado(IRepositorioHelper repositorioHelper)
            : base(repositorioHelper)
        {
        }
    }
}
