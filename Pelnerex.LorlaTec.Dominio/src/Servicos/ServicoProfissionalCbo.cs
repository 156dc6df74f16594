/*
 * Exposes ProfissionalCbo records through the generic ServicoConsulta base, forwarding the
 * repository helper and adding no logic of its own.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoProfissionalCbo : ServicoConsulta<ProfissionalCbo>
    {
        public ServicoProfissionalCbo(IRepositorioHelper repositorioHelper) : base(repositorioHelper) { }
    }
}
