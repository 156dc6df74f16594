/*
 * Manages video call users: each call takes a token string and app settings and answers with a raw
 * string.
 */
using System.Threading.Tasks;
using Pelnerex.SharedKernel.Domain.Model.Settings;

namespace Pelnerex.SharedKernel.Domain.Model.Proxies
{
    public interface IProxyVideoCallUser
    {
        Task<string> Create(string tokenString, AppSettings appSettings, string jsonString);
        /// <summary>
        /// UpdateAtendente addresses its user by identificador and senha, not by a numeric id.
        /// </summary>
        Task<string> UpdateAtendente(string tokenString, AppSettings appSettings, string identificador, string senha, string jsonString);
        Task<string> Update(string tokenString, AppSettings appSettings, long id, string jsonString);
        Task<string> Remove(string tokenString, AppSettings appSettings, long id);
    }
}
