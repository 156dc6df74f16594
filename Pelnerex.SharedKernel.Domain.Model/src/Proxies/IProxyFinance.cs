/*
 * Declares async finance calls that each take a Token and return strings; RegisterPayment sends
 * its body already serialized as jsonString.
 */
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.Domain.Model.Proxies
{
    public interface IProxyFinance
    {
        Task<string> GetTiposLancamento(Dtos.Token token);
        Task<string> GetIndicesReajuste(Dtos.Token token);
        Task<string> GetContasBancarias(Dtos.Token token);
        Task<string> GetContaBancaria(Dtos.Token token, long contaBancariaId);
        Task<string> RegisterPayment(Dtos.Token token, string jsonString);
    }
}
