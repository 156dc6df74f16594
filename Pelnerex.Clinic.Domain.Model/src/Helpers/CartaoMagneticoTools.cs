/*
 * String extensions that check and append a mod-11 check digit on 17-digit card numbers. Both
 * public methods pass their input through RemoveMask and then share RetornaDv, which derives the
 * digit from positions 1 to 15. IsValidNumeroCartao compares that digit with the 17th character,
 * and AdicionaDvNumeroCartao appends it to the first 16.
 */
using System;
using Pelnerex.SharedKernel.Domain.Model.Extensions;

namespace Pelnerex.Clinic.Domain.Model.Helpers
{
    public static class CartaoMagneticoTools
    {
        public static bool IsValidNumeroCartao(this string numeroCartao)
        {
            numeroCartao = numeroCartao.RemoveMask();

            // Blank input, any length other than 17, and the all-zero number are rejected before
            // any digit is parsed.
            if (String.IsNullOrWhiteSpace(numeroCartao) || numeroCartao.Length != 17 || numeroCartao == "00000000000000000")
                return false;

            //retorna o DV
            long retorno = RetornaDv(numeroCartao);

            // Index 16 is the 17th character, the stored check digit; a non-digit anywhere in the
            // parsed positions makes Convert.ToInt64 throw FormatException instead of returning
            // false.
            return retorno == Convert.ToInt64(numeroCartao.Substring(16, 1));
        }

        public static string AdicionaDvNumeroCartao(this string numeroCartaoIn)
        {
            numeroCartaoIn = numeroCartaoIn.RemoveMask();

            // Input that is blank, shorter than 16 or all zeros comes back unchanged, without a
            // check digit.
            if (String.IsNullOrWhiteSpace(numeroCartaoIn) || numeroCartaoIn.Length < 16 || numeroCartaoIn == "0000000000000000")
                return numeroCartaoIn;

            //retorna o DV
            long retorno = RetornaDv(numeroCartaoIn);

            // Only the first 16 characters are kept, so a 17-character input has its last digit
            // replaced by the computed one.
            return numeroCartaoIn.Substring(0, 16) + retorno.ToString();
        }

        /// <summary>
        /// Weights the digits at indexes 1 to 15 by 8,7,6,5,4,3,2,9,8,7,6,5,4,3,2; index 0 never
        /// enters the sum.
        /// </summary>
        private static long RetornaDv(string numeroCartaoIn)
        {
            //atribuição
            long CH9 = Convert.ToInt64(numeroCartaoIn.Substring(1, 1)) * 8;
            long CH10 = Convert.ToInt64(numeroCartaoIn.Substring(2, 1)) * 7;
            long CH11 = Convert.ToInt64(numeroCartaoIn.Substring(3, 1)) * 6;
            long CH12 = Convert.ToInt64(numeroCartaoIn.Substring(4, 1)) * 5;
            long CH13 = Convert.ToInt64(numeroCartaoIn.Substring(5, 1)) * 4;
            long CH14 = Convert.ToInt64(numeroCartaoIn.Substring(6, 1)) * 3;
            long CH15 = Convert.ToInt64(numeroCartaoIn.Substring(7, 1)) * 2;
            long CH16 = Convert.ToInt64(numeroCartaoIn.Substring(8, 1)) * 9;
            long CH17 = Convert.ToInt64(numeroCartaoIn.Substring(9, 1)) * 8;
            long CH18 = Convert.ToInt64(numeroCartaoIn.Substring(10, 1)) * 7;
            long CH19 = Convert.ToInt64(numeroCartaoIn.Substring(11, 1)) * 6;
            long CH20 = Convert.ToInt64(numeroCartaoIn.Substring(12, 1)) * 5;
            long CH21 = Convert.ToInt64(numeroCartaoIn.Substring(13, 1)) * 4;
            long CH22 = Convert.ToInt64(numeroCartaoIn.Substring(14, 1)) * 3;
            long CH23 = Convert.ToInt64(numeroCartaoIn.Substring(15, 1)) * 2;

            //calcula o DV
            long soma = (Convert.ToInt64(CH9 + CH10 + CH11 + CH12 + CH13 + CH14 + CH15 + CH16 + CH17 + CH18 + CH19 + CH20 + CH21 + CH22 + CH23) % 11);
            long DV = 11 - soma;

            // Remainders 0 and 1 give 11 and 10, and both become 0; e.g. a weighted sum of 105
            // leaves 6, giving check digit 5.
            if (DV > 9)
                DV = 0;

            return DV;
        }
    }
}
