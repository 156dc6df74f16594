// Stand-in for OtpSharp (not served): Totp, OtpHashMode and VerificationWindow as 041 calls them,
// handed on to the served Otp.NET 1.4.1.
namespace OtpSharp
{
    public enum OtpHashMode
    {
        Sha1,
        Sha256,
        Sha512
    }

    public class VerificationWindow
    {
        internal readonly OtpNet.VerificationWindow Janela;

        public VerificationWindow(int previous = 0, int future = 0)
        {
            Janela = new OtpNet.VerificationWindow(previous, future);
        }
    }

    public class Totp
    {
        private readonly OtpNet.Totp _totp;

        public Totp(byte[] secretKey, int step = 30, OtpHashMode mode = OtpHashMode.Sha1, int totpSize = 6)
        {
            _totp = new OtpNet.Totp(secretKey, step, (OtpNet.OtpHashMode)(int)mode, totpSize);
        }

        public int RemainingSeconds() => _totp.RemainingSeconds();

        public string ComputeTotp() => _totp.ComputeTotp();

        public bool VerifyTotp(string totp, out long timeStepMatched, VerificationWindow window = null) =>
            _totp.VerifyTotp(totp, out timeStepMatched, window?.Janela);
    }
}
