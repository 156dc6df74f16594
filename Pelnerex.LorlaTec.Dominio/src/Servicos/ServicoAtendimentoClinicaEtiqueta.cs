/*
 * Gives AtendimentoClinicaEtiqueta entities the inherited ServicoConsulta query operations, adding
 * nothing beyond handing the repository helper to the base.
 */
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Pelnerex.LorlaTec.Dominio.Entidades;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoAtendimentoClinicaEtiqueta : ServicoConsulta<AtendimentoClinicaEtiqueta>
    {
        public ServicoAtendimentoClinicaEtiqueta(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {
        }
    }
}
