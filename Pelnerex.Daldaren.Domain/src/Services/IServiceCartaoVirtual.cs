/*
 * Declares an async token check against a URL with credentials, yielding a CartaoVirtual result.
 */
using System.Threading.Tasks;
using Pelnerex.Daldaren.Domain.Entities;

namespace Pelnerex.Daldaren.Domain.Services
{
    public interface IServiceCartaoVirtual
    {
        Task<CartaoVirtual> ValidarToken(string url, string token, string username, string password);
    }
}
