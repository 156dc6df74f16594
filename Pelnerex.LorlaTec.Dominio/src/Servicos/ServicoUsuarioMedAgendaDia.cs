using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    /// <summary>
    /// Serves UsuarioMedAgendaDia through ServicoConsulta rather than ServicoCrud and adds no
    /// members beyond the constructor.
    /// </summary>
    public class ServicoUsuarioMedAgendaDia : ServicoConsulta<UsuarioMedAgendaDia>
    {
        public ServicoUsuarioMedAgendaDia(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {
        }
    }
}
