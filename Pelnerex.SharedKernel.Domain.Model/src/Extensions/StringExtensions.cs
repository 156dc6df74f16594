/*
 * String helpers for the domain model. Several forward to the legacy extensions under local names;
 * the rest validate CPF and CNPJ numbers, join URL parts and read XML. Both validators first strip
 * the mask, then share CheckDigit, a modulo 11 routine whose only per-document difference is the
 * largest weight.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using LegacyString = Pelnerex.SharedKernel.Domain.Model.Legacy.Extensions.StringExtensions;

namespace Pelnerex.SharedKernel.Domain.Model.Extensions
{
    public static class StringExtensions
    {
        public static string Truncate(this string value, int maxLength, string indicator = null) => LegacyString.Truncate(value, maxLength, indicator);

        public static string RemoveMask(this string source, string valorDefault = null) => LegacyString.RemoveMask(source, valorDefault);

        public static string ToCamelCase(this string source) => LegacyString.ToCamelCase(source);

        public static string ToUpperFirstChar(this string input) => LegacyString.ToUpperFirstChar(input);

        public static string RemoverAcentos(this string texto) => LegacyString.RemoveAccentuation(texto);

        public static string RemoveQuebraDeLinhaOuEspaco(this string source, string replacement = "") => LegacyString.RemoveLineBreakOrWhiteSpace(source, replacement);

        /// <summary>
        /// Masks are allowed; null, a wrong length, repeated digits or a wrong check digit give false.
        /// </summary>
        public static bool IsValidCpf(this string source)
        {
            // RemoveMask returns null for blank input, so cpf?.Length makes null or whitespace
            // give false instead of throwing.
            var cpf = source.RemoveMask();
            // The Distinct check rejects "11111111111": its sums 54 and 65 both leave rest 10, so
            // both check digits come out '1' and the number would otherwise pass.
            return cpf?.Length == 11 && cpf.Distinct().Count() > 1
                && cpf[9] == CheckDigit(cpf.Substring(0, 9), 11) && cpf[10] == CheckDigit(cpf.Substring(0, 10), 11);
        }

        public static bool IsValidCnpj(this string source)
        {
            var cnpj = source.RemoveMask();
            // Weights run 2 to 9 and then wrap, so reading from the right the 12 base digits get
            // 2..9, then 2..5.
            return cnpj?.Length == 14 && cnpj.Distinct().Count() > 1
                && cnpj[12] == CheckDigit(cnpj.Substring(0, 12), 9) && cnpj[13] == CheckDigit(cnpj.Substring(0, 13), 9);
        }

        public static bool IsValidCpfCnpj(this string source) => source.IsValidCpf() || source.IsValidCnpj();

        /// <summary>
        /// Modulo 11 digit, weights 2, 3, ... from the right, starting again at 2 after maxWeight.
        /// </summary>
        private static char CheckDigit(string digits, int maxWeight)
        {
            int sum = 0, weight = 2;
            for (var i = digits.Length - 1; i >= 0; i--)
            {
                sum += (digits[i] - '0') * weight;
                // With maxWeight 11 and at most 10 digits, the wrap never happens for a CPF.
                weight = weight == maxWeight ? 2 : weight + 1;
            }

            var rest = sum % 11;
            // A rest of 0 or 1 yields '0'; any other rest gives 11 minus rest, so rest 10 gives
            // '1'.
            return (char)('0' + (rest < 2 ? 0 : 11 - rest));
        }

        /// <summary>
        /// Ends the text with one "/".
        /// </summary>
        public static string SetSlash(this string source) => source.EndsWith("/") ? source : source + "/";

        /// <summary>
        /// Joins two URL parts with exactly one "/" between them.
        /// </summary>
        public static string ConcatUrl(this string url, string path) => url.TrimEnd('/') + "/" + path.TrimStart('/');

        public static T XmlToObject<T>(this string xml)
        {
            using var reader = new StringReader(xml);
            return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }
}
