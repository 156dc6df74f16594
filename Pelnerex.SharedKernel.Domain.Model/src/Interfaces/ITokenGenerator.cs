/*
 * Turns a token object and a secret into a token string.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Interfaces
{
    public interface ITokenGenerator
    {
        string GerarTokenString(object token, string secret);
    }
}
