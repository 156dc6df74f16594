/*
 * Adds writes to the read proxy: Insert and Update return an entity, and Delete takes only the id.
 */
using System.Threading.Tasks;
using Pelnerex.SharedKernel.Domain.Model.Entities;

namespace Pelnerex.SharedKernel.Domain.Model.Proxies
{
    public interface IProxyCrud<T> : IProxyQuery<T> where T : EntityBase
    {
        Task<T> Insert(T entity);
        Task<T> Update(T entity);
        Task Delete(long id);
    }
}
