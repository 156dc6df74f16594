/*
 * Wraps one NHibernate session and its transaction. Every repository it creates shares that
 * session, so they see the same loaded entities and the same transaction. Call IniciaTransacao
 * before CommitaTransacao or RollBackTransacao, and Dispose at the end.
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using NHibernate;

namespace Fenbetec.Repositorio
{
    /// <summary>
    /// Uma ISession e a sua transação; Dispose desfaz a transação que ficou aberta e fecha a sessão.
    /// </summary>
    public class RepositorioSessao : IRepositorioSessao
    {
        private readonly ISession _sessao;
        /// <summary>
        /// Null until IniciaTransacao, and each call to it replaces the transaction held here.
        /// </summary>
        private ITransaction _transacao;

        public RepositorioSessao(ISession sessao)
        {
            _sessao = sessao;
        }

        public IRepositorioConsulta<T> GetRepositorioConsulta<T>() where T : IEntidade
        {
            return new RepositorioConsulta<T>(_sessao);
        }

        public IRepositorio<T> GetRepositorio<T>() where T : class, IAggregateRoot
        {
            return new Repositorio<T>(_sessao);
        }

        public void IniciaTransacao()
        {
            _transacao = _sessao.BeginTransaction();
        }

        public void CommitaTransacao()
        {
            // Without a started, still active transaction this does nothing, so a second commit is
            // harmless.
            if (_transacao != null && _transacao.IsActive)
            {
                _transacao.Commit();
            }
        }

        public void RollBackTransacao()
        {
            if (_transacao != null && _transacao.IsActive)
            {
                _transacao.Rollback();
            }
        }

        public void Flush()
        {
            // Sends pending changes inside the current transaction without committing them.
            _sessao.Flush();
        }

        public void Dispose()
        {
            // The transaction is disposed before the session it belongs to.
            _transacao?.Dispose();
            _sessao.Dispose();
        }
    }
}
