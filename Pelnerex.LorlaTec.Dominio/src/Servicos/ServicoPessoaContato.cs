/*
 * Read-only access to PessoaContato entities through the inherited ServicoConsulta queries; the
 * constructor only forwards the repository helper to the base.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoPessoaContato : ServicoConsulta<PessoaContato>
    {
        #region Construtores
        public ServicoPessoaContato(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {
        }
        #endregion
    }
}
