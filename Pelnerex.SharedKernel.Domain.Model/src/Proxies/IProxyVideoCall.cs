/*
 * Video call operations: all but GetDefinicao take a token string and app settings, request bodies
 * go in as jsonString, and replies come back as raw strings.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Pelnerex.SharedKernel.Domain.Model.Settings;

namespace Pelnerex.SharedKernel.Domain.Model.Proxies
{
    public interface IProxyVideoCall
    {
        Task<string> Create(string tokenString, AppSettings appSettings, string jsonString);
        Task<string> Put(string tokenString, AppSettings appSettings, long id, string jsonString);
        Task<string> Delete(string tokenString, AppSettings appSettings, long id);
        Task<string> GetOdata(string odata, string tokenString, AppSettings appSettings);
        Task<string> GetDefinicao(AppSettings appSettings);
        Task<string> Get(string tokenString, AppSettings appSettings, long videoCallId);
        /// <summary>
        /// This overload finds a call through an entity name and id instead of the call's own id.
        /// </summary>
        Task<string> Get(string tokenString, AppSettings appSettings, string entidadeNome, long entidadeId);
        /// <summary>
        /// Addresses one user of one call, with a string dictionary of tags.
        /// </summary>
        Task<string> PutNotificarUsuario(string tokenString, AppSettings appSettings, long videoCallId, long videoCallUserId, Dictionary<string, string> tags);
    }
}
