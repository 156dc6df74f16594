/*
 * Checks and builds the check digit of 17-digit card numbers. Both public methods strip the mask,
 * then let CalcVerifyingDigit weigh digits 2 to 16. IsValidNumberCard compares the result to the
 * 17th digit, while AddVerifyingDigit appends it to the first 16.
 */
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using System;

namespace Pelnerex.Daldaren.Domain.Model.Helper
{
    public class CardDaldarenHelper
    {
        public static bool IsValidNumberCard(string numeroCartao)
        {
            // primeiro testa tamanho
            numeroCartao = numeroCartao.RemoveMask();

            // Only exactly 17 characters pass. The all-zero number is refused here because its sum
            // of 0 would yield check digit 0 and pass.
            if (string.IsNullOrWhiteSpace(numeroCartao) || (numeroCartao.Length != 17) || numeroCartao == "00000000000000000")
            {
                return false;
            }

            long digitoVerificador = CalcVerifyingDigit(numeroCartao);

            // Index 16 is the 17th character; a non-digit there makes Convert.ToInt64 throw a
            // FormatException instead of returning false.
            return digitoVerificador == Convert.ToInt64(numeroCartao.Substring(16, 1));
        }

        public static string AddVerifyingDigit(string numeroCartaoIn)
        {
            numeroCartaoIn = numeroCartaoIn.RemoveMask();

            // Apenas valida se tem um numero valido
            if (string.IsNullOrWhiteSpace(numeroCartaoIn) || (numeroCartaoIn.Length < 16) || numeroCartaoIn == "0000000000000000")
            {
                return numeroCartaoIn;
            }

            long digitoVerificador = CalcVerifyingDigit(numeroCartaoIn);

            // Characters after the 16th are dropped, so an old check digit is replaced, e.g.
            // 1000000000000001 becomes 10000000000000019.
            return numeroCartaoIn.Substring(0, 16) + digitoVerificador;
        }

        /// <summary>
        /// Weights 8 to 2 apply to indexes 1 to 7, and 9 to 2 to indexes 8 to 15; index 0 never
        /// counts, and at least 16 digits are needed.
        /// </summary>
        private static long CalcVerifyingDigit(string numeroCartaoIn)
        {
            // Calculo padraoa para cartao daldaren, 15 posicoes, comeca no 2, onde o primeiro segue regra diferente
            long n2 = Convert.ToInt64(numeroCartaoIn.Substring(1, 1)) * 8;
            long n3 = Convert.ToInt64(numeroCartaoIn.Substring(2, 1)) * 7;
            long n4 = Convert.ToInt64(numeroCartaoIn.Substring(3, 1)) * 6;
            long n5 = Convert.ToInt64(numeroCartaoIn.Substring(4, 1)) * 5;
            long n6 = Convert.ToInt64(numeroCartaoIn.Substring(5, 1)) * 4;
            long n7 = Convert.ToInt64(numeroCartaoIn.Substring(6, 1)) * 3;
            long n8 = Convert.ToInt64(numeroCartaoIn.Substring(7, 1)) * 2;

            long n9 = Convert.ToInt64(numeroCartaoIn.Substring(8, 1)) * 9;
            long n10 = Convert.ToInt64(numeroCartaoIn.Substring(9, 1)) * 8;
            long n11 = Convert.ToInt64(numeroCartaoIn.Substring(10, 1)) * 7;
            long n12 = Convert.ToInt64(numeroCartaoIn.Substring(11, 1)) * 6;
            long n13 = Convert.ToInt64(numeroCartaoIn.Substring(12, 1)) * 5;
            long n14 = Convert.ToInt64(numeroCartaoIn.Substring(13, 1)) * 4;
            long n15 = Convert.ToInt64(numeroCartaoIn.Substring(14, 1)) * 3;
            long n16 = Convert.ToInt64(numeroCartaoIn.Substring(15, 1)) * 2;

            // Calculo do dv
            long resto = (n2 + n3 + n4 + n5 + n6 + n7 + n8 + n9 + n10 + n11 + n12 + n13 + n14 + n15 + n16) % 11;

            long digitoVerificador = 11 - resto;

            // Remainders 0 and 1 give 11 and 10, both mapped to 0.
            if (digitoVerificador > 9)
            {
                digitoVerificador = 0;
            }

            return digitoVerificador;
        }
    }
}
