using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    /// <summary>
    /// Serves UsuarioMedContato through ServicoConsulta rather than ServicoCrud and adds no members
    /// beyond the constructor.
    /// </summary>
    public class ServicoUsuarioMedContato : ServicoConsulta<UsuarioMedContato>
    {
        public ServicoUsuarioMedContato(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {

        }
    }
}
