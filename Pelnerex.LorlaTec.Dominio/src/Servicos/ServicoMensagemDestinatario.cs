/*
 * Serves MensagemDestinatario through ServicoConsulta rather than ServicoCrud, adding no members
 * beyond the constructor that forwards the repository helper.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoMensagemDestinatario : ServicoConsulta<MensagemDestinatario>
    {
        public ServicoMensagemDestinatario(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {

        }
    }
}
