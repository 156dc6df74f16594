/*
 * Exposes the base query service for ProcedimentoSolicitadoInternacao records, passing the
 * repository helper through and adding no members of its own.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoProcedimentoSolicitadoInternacao : ServicoConsulta<ProcedimentoSolicitadoInternacao>
    {
        public ServicoProcedimentoSolicitadoInternacao(IRepositorioHelper repositorioHelper) :
           base(repositorioHelper) { }

    }
}
