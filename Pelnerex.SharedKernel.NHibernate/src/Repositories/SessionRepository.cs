/*
 * Wraps one ISession and at most one current transaction. GetRepository and GetQueryRepository
 * both hand out Repository objects that read Session and InTransaction from here, so whether their
 * writes flush at once follows the transaction state kept here. The expected order is
 * StartTransaction, writes, then CommitTransaction or RollBackTransaction, and finally Dispose.
 */
using NHibernate;
using Pelnerex.SharedKernel.Domain.Repositories;

namespace Pelnerex.SharedKernel.NHibernate.Repositories
{
    /// <summary>
    /// One NHibernate session with an optional transaction, shared by the repositories it hands out.
    /// </summary>
    public class SessionRepository : ISessionRepository
    {
        private ITransaction _transaction;

        public ISession Session { get; }

        public SessionRepository(ISession session)
        {
            Session = session;
        }

        /// <summary>
        /// Also false for a transaction that is already committed or rolled back but not yet
        /// cleared.
        /// </summary>
        public bool InTransaction => _transaction != null && _transaction.IsActive;

        public IRepository<T> GetRepository<T>() where T : class => new Repository<T>(this);

        public IQueryRepository<T> GetQueryRepository<T>() where T : class => new Repository<T>(this);

        public void StartTransaction()
        {
            _transaction = Session.BeginTransaction();
        }

        public void CommitTransaction()
        {
            // With no active transaction, commit does nothing. If Commit throws, the assignment
            // below is skipped and the field still holds the transaction.
            if (InTransaction)
                _transaction.Commit();
            _transaction = null;
        }

        public void RollBackTransaction()
        {
            if (InTransaction)
                _transaction.Rollback();
            _transaction = null;
            // a failed flush leaves the session's entities unusable
            Session.Clear();
        }

        public void Dispose()
        {
            // Only a transaction not cleared by a commit or rollback is still held here.
            _transaction?.Dispose();
            Session.Dispose();
        }
    }
}
