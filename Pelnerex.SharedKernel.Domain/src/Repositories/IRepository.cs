/*
 * Adds insert, update and delete of T to the read contract of IQueryRepository.
 */
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.Domain.Repositories
{
    public interface IRepository<T> : IQueryRepository<T> where T : class
    {
        Task Insert(T entity);

        Task Update(T entity);

        Task Delete(T entity);
    }
}
