using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using Fenbetec.Dominio.Util;

namespace Fenbetec.Dominio.Servicos
{
    public class ServicoCriptografia
    {

        /// <summary>
        /// Returns 32 lowercase hex characters computed from the UTF-8 bytes of input. Null input
        /// throws.
        /// </summary>
        public static string GetMd5Hash(string input)
        {
            using (MD5 md5Hash = MD5.Create())
            {
                // Convert the input string to a byte array and compute the hash.
                byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

                // Create a new Stringbuilder to collect the bytes
                // and create a string.
                StringBuilder sBuilder = new StringBuilder();

                // Loop through each byte of the hashed data 
                // and format each one as a hexadecimal string.
                foreach (var t in data)
                {
                    sBuilder.Append(t.ToString("x2"));
                }

                // Return the hexadecimal string.
                return sBuilder.ToString();
            }
        }

        // Verify a hash against a string.
        public static bool VerifyMd5Hash(string input, string hash)
        {
            // Hash the input.
            string hashOfInput = GetMd5Hash(input);

            // Create a StringComparer an compare the hashes.
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;

            // The comparison is case-insensitive, so hashes stored as uppercase hex also match.
            if (comparer.Compare(hashOfInput, hash) == 0)
            {
                return true;
            }
            return false;
        }
    }
}
