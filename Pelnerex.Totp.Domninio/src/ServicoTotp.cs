/*
 * Generates and checks SHA-1 time-based one-time codes through OtpSharp, with the key string's
 * UTF-8 bytes as the secret; a code verifies only with the same key, step and size.
 */
using System.Text;

namespace Pelnerex.Totp.Domninio
{
    public class ServicoTotp : Fenbetec.Dominio.Totp.IServicoTotp
    {
        public string GetCode(string key, out int remainingTime, int step = 30, int size = 6)
        {
            OtpSharp.Totp totp = new OtpSharp.Totp(Encoding.UTF8.GetBytes(key), step, OtpSharp.OtpHashMode.Sha1, size);

            remainingTime = totp.RemainingSeconds();
            return totp.ComputeTotp();
        }

        public bool Verify(string key, string token, out long stepMatched, int step = 30, int size = 6, int previousDelay = 1, int futureDelay = 1)
        {
            OtpSharp.Totp totp = new OtpSharp.Totp(Encoding.UTF8.GetBytes(key), step, OtpSharp.OtpHashMode.Sha1, size);

            // With the defaults of one step each way, codes from the previous, current and next
            // step are accepted.
            OtpSharp.VerificationWindow otpWindow = new OtpSharp.VerificationWindow(previousDelay, futureDelay);
            return totp.VerifyTotp(token, out stepMatched, otpWindow);
        }
    }
}
