/*
 * Computes and checks a check digit for 17-digit card numbers. Both public methods first pass the
 * input through RemoveMascara, then rely on RetornaDv, which derives the digit from positions 1 to
 * 15. IsValidNumeroCartao compares that digit with the seventeenth character, and
 * AdicionaDvNumeroCartao appends it to the first sixteen.
 */
using System;
using Fenbetec.Dominio.Extensoes;

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Extensoes
{
    public static class CartaoMagneticoTools
    {
        public static bool IsValidNumeroCartao(this string numeroCartao)
        {
            numeroCartao = numeroCartao.RemoveMascara(null);

            // Only exactly 17 characters after mask removal can validate, and the all-zero number
            // is refused outright. A non-digit character makes Convert.ToInt64 throw rather than
            // return false.
            if (string.IsNullOrWhiteSpace(numeroCartao) || numeroCartao.Length != 17 || numeroCartao == "00000000000000000")
            {
                return false;
            }

            return RetornaDv(numeroCartao) == Convert.ToInt64(numeroCartao.Substring(16, 1));
        }

        public static string AdicionaDvNumeroCartao(this string numeroCartaoIn)
        {
            numeroCartaoIn = numeroCartaoIn.RemoveMascara(null);

            // Short or all-zero input comes back as given, without a check digit. Longer input
            // keeps only its first 16 characters, so an existing seventeenth digit is replaced by
            // the computed one.
            if (string.IsNullOrWhiteSpace(numeroCartaoIn) || numeroCartaoIn.Length < 16 || numeroCartaoIn == "0000000000000000")
            {
                return numeroCartaoIn;
            }

            long dv = RetornaDv(numeroCartaoIn);

            return numeroCartaoIn.Substring(0, 16) + dv.ToString();
        }

        private static long RetornaDv(string numeroCartaoIn)
        {
            // Position 0 is never weighted. Positions 1 to 15 take weights 8 down to 2, then 9
            // down to 2.
            long parcela01 = Convert.ToInt64(numeroCartaoIn.Substring(1, 1)) * 8;
            long parcela02 = Convert.ToInt64(numeroCartaoIn.Substring(2, 1)) * 7;
            long parcela03 = Convert.ToInt64(numeroCartaoIn.Substring(3, 1)) * 6;
            long parcela04 = Convert.ToInt64(numeroCartaoIn.Substring(4, 1)) * 5;
            long parcela05 = Convert.ToInt64(numeroCartaoIn.Substring(5, 1)) * 4;
            long parcela06 = Convert.ToInt64(numeroCartaoIn.Substring(6, 1)) * 3;
            long parcela07 = Convert.ToInt64(numeroCartaoIn.Substring(7, 1)) * 2;
            long parcela08 = Convert.ToInt64(numeroCartaoIn.Substring(8, 1)) * 9;
            long parcela09 = Convert.ToInt64(numeroCartaoIn.Substring(9, 1)) * 8;
            long parcela10 = Convert.ToInt64(numeroCartaoIn.Substring(10, 1)) * 7;
            long parcela11 = Convert.ToInt64(numeroCartaoIn.Substring(11, 1)) * 6;
            long parcela12 = Convert.ToInt64(numeroCartaoIn.Substring(12, 1)) * 5;
            long parcela13 = Convert.ToInt64(numeroCartaoIn.Substring(13, 1)) * 4;
            long parcela14 = Convert.ToInt64(numeroCartaoIn.Substring(14, 1)) * 3;
            long parcela15 = Convert.ToInt64(numeroCartaoIn.Substring(15, 1)) * 2;

            long soma = parcela01 + parcela02 + parcela03 + parcela04 + parcela05;
            soma += parcela06 + parcela07 + parcela08 + parcela09 + parcela10;
            soma += parcela11 + parcela12 + parcela13 + parcela14 + parcela15;

            // For example, "0000000000000001" sums to 1×2 = 2. The remainder is 2, so the digit is
            // 11 − 2 = 9. Remainders 0 and 1 would give 11 and 10, and both become 0.
            long resto = soma % 11;
            long dv = 11 - resto;

            if (dv > 9)
            {
                dv = 0;
            }

            return dv;
        }
    }
}
