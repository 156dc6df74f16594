/*
 * GetDefinicao needs only the settings; every other call also takes a token string, and all answer
 * with raw strings rather than typed results.
 */
using System.Threading.Tasks;
using Pelnerex.SharedKernel.Domain.Model.Settings;

namespace Pelnerex.SharedKernel.Domain.Model.Proxies
{
    public interface IProxySms
    {
        Task<string> GetOdata(string queryString, string tokenString, AppSettings appSettings);
        Task<string> GetDefinicao(AppSettings appSettings);
        /// <summary>
        /// GetStatus and Cancel target one record by id.
        /// </summary>
        Task<string> GetStatus(long id, string tokenString, AppSettings appSettings);
        Task<string> Cancel(long id, string tokenString, AppSettings appSettings);
        Task<string> Send(string tokenString, AppSettings appSettings, string jsonString);
    }
}
