using System;

namespace Pelnerex.SharedKernel.Domain.Repositories
{
    /// <summary>
    /// One database session; its repositories share its transaction.
    /// </summary>
    public interface ISessionRepository : IDisposable
    {
        IRepository<T> GetRepository<T>() where T : class;

        IQueryRepository<T> GetQueryRepository<T>() where T : class;

        void StartTransaction();

        void CommitTransaction();

        void RollBackTransaction();
    }
}
