/*
 * Read-only service for AgendaCirurgicaItem entities; the constructor just hands the repository
 * helper to the ServicoConsulta base.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoAgendaCirurgicaItem : ServicoConsulta<AgendaCirurgicaItem>
    {
        public ServicoAgendaCirurgicaItem(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {
        }
    }
}
