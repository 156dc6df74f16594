using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Pelnerex.SharedKernel.Domain.Model.Helpers
{
    public static class CryptoHelper
    {
        /// <summary>
        /// Lowercase hex MD5 of the UTF-8 text: the stored password hash, shared with the older
        /// stack's users.
        /// </summary>
        public static string ComputeHashMd5(string input)
        {
            using var md5 = MD5.Create();
            return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        /// <summary>
        /// SHA-256 of the UTF-8 text in BitConverter form ("AB-01-..."); callers strip the dashes.
        /// </summary>
        public static string ComputeHashSha256(string input)
        {
            using var sha = SHA256.Create();
            return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(input)));
        }

        /// <summary>
        /// A random password of the given length, of letters and digits.
        /// </summary>
        public static string NewPasswordRandom(int length)
        {
            const string chars = "ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnpqrstuvwxyz23456789";
            var bytes = new byte[length];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }

            return new string(bytes.Select(b => chars[b % chars.Length]).ToArray());
        }
    }
}
