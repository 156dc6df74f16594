/*
 * One-time codes; Verify accepts by default one step before and after current.
 */
namespace Fenbetec.Dominio.Totp
{
    public interface IServicoTotp
    {
        string GetCode(string key, out int remainingTime, int step = 30, int size = 6);
        bool Verify(string key, string token, out long stepMatched, int step = 30, int size = 6, int previousDelay = 1, int futureDelay = 1);
    }
}
