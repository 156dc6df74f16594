/*
 * Declares async schedule calls that each take a Token and return strings; GetOdata takes a
 * caller-built odata string and SynchronizeSchedule takes serialized JSON.
 */
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.Domain.Model.Proxies
{
    public interface IProxySchedule
    {
        Task<string> GetSearchList(Dtos.Token token);
        Task<string> GetLista(Dtos.Token token);
        Task<string> GetOdata(Dtos.Token token, string odata);
        Task<string> SynchronizeSchedule(Dtos.Token token, string jsonString);
    }
}
