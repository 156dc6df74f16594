/*
 * Fetches one entity by id, or runs an OData query that returns raw text.
 */
using System.Threading.Tasks;
using Pelnerex.SharedKernel.Domain.Model.Entities;

namespace Pelnerex.SharedKernel.Domain.Model.Proxies
{
    public interface IProxyQuery<T> where T : EntityBase
    {
        Task<T> Get(long id);
        Task<string> GetOdata(string odata);
    }
}
