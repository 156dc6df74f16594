using System.Threading.Tasks;
using Pelnerex.SharedKernel.Domain.Model.Dtos;

namespace Pelnerex.SharedKernel.Domain.Model.Providers
{
    /// <summary>
    /// Supplied by the host: the caller's token and the connections it resolves to.
    /// </summary>
    public interface ITokenProvider
    {
        Task<Token> GetToken();
        Connection GetConnection(Token token);
        Connection GetConnectionAuth();
    }
}
