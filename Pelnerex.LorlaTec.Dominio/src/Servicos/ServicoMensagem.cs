/*
 * Exposes the inherited ServicoCrud operations for Mensagem entities and adds nothing beyond
 * passing the repository helper to the base constructor.
 */
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Util;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Servicos;
using Pelnerex.LorlaTec.Dominio.Entidades;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoMensagem : ServicoCrud<Mensagem>
    {
        public ServicoMensagem(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        { }
    }

}
