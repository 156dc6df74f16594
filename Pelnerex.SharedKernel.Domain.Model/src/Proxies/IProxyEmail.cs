/*
 * Send and GetOdata take a token string and app settings, GetDefinicao takes only settings, and
 * all answer with raw strings.
 */
using System.Threading.Tasks;
using Pelnerex.SharedKernel.Domain.Model.Settings;

namespace Pelnerex.SharedKernel.Domain.Model.Proxies
{
    public interface IProxyEmail
    {
        Task<string> Send(string tokenString, AppSettings appSettings, string jsonString);
        Task<string> GetOdata(string odata, string tokenString, AppSettings appSettings);
        Task<string> GetDefinicao(AppSettings appSettings);
    }
}
