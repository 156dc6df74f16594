/*
 * Exposes the inherited ServicoConsulta query operations for OrcamentoExame budget lines, adding
 * no members of its own.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoOrcamentoExame : ServicoConsulta<OrcamentoExame>
    {
        public ServicoOrcamentoExame(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {
        }
    }
}
