/*
 * Declares async Token-authenticated calls to read an entry by hash, create one from JSON and
 * update one by numeric id.
 */
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.Domain.Model.Proxies
{
    public interface IProxyUrlShortener
    {
        Task<string> Get(Dtos.Token token, string hash);
        Task<string> Post(Dtos.Token token, string jsonString);
        Task<string> Put(Dtos.Token token, long id, string jsonString);
    }
}
