/*
 * Read-only service for AtendimentoClinicaExame entities; the constructor only passes the
 * repository helper to the ServicoConsulta base class.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoAtendimentoClinicaExame : ServicoConsulta<AtendimentoClinicaExame>
    {
        public ServicoAtendimentoClinicaExame(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {
        }
    }
}
