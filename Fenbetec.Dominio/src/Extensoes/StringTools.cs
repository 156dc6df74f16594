using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace Fenbetec.Dominio.Extensoes
{
    public static class StringTools
    {
        public static string FromCamelToPascalCase(this string source)
        {
            // Null or empty input gives string.Empty, not null. Otherwise only the first character
            // is upper-cased, so "nomeCompleto" becomes "NomeCompleto".
            if (string.IsNullOrEmpty(source)) return string.Empty;
            return char.ToUpper(source[0]) + source.Substring(1);
        }

        public static string FromPascalToCamelCase(this string source)
        {
            // Expects at least one character, because Substring(0, 1) throws on an empty string.
            // "NomeCompleto" becomes "nomeCompleto".
            return source.Substring(0, 1).ToLower() + source.Substring(1);
        }

        public static string Truncate(this string source, int length)
        {
            if (source == null) return null;

            // Strings at or under length are returned unchanged. Longer ones keep their first
            // length characters.
            if (source.Length > length)
                source = source.Substring(0, length);

            return source;
        }

        public static string RemoveMascara(this string source, string valorDefault = null)
        {
            // Null, empty or whitespace-only input gives valorDefault. Any other input keeps only
            // the characters char.IsDigit accepts, so "123.456.789-09" becomes "12345678909".
            if (!string.IsNullOrWhiteSpace(source))
            {
                return new string(source.Where(char.IsDigit).ToArray());
            }
            return valorDefault;
        }

        public static bool IsNumeric(this string s)
        {
            float output;
            // float.TryParse follows the current culture, so whether "1,5" counts as numeric
            // depends on it. Null gives false.
            return float.TryParse(s, out output);
        }

        public static bool ContemNumeros(this string s)
        {
            return s.Any(char.IsDigit);
        }

        public static string GeraStringAleatoria(int tamanho)
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            return GeraStringAleatoria(chars, tamanho);
        }

        public static string GeraStringAleatoriaSoNumeros(int tamanho)
        {
            const string chars = "0123456789";
            return GeraStringAleatoria(chars, tamanho);
        }

        private static string GeraStringAleatoria(string chars, int tamanho)
        {
            // The generator is disposed when the using block ends. ToArray forces every character
            // to be drawn while it is still open, before the string is built.
            using (var random = RandomNumberGenerator.Create())
            {
                var bytes = new byte[4];
                // Enumerable.Repeat hands the same alphabet in tamanho times, and each pass picks
                // one character. A tamanho of 0 gives an empty string.
                return new string(Enumerable.Repeat(chars, tamanho).Select(s =>
                {
                    random.GetBytes(bytes);
                    // Four fresh random bytes are read as an unsigned integer, and the remainder
                    // by the alphabet length picks the index. With the 10-character digit
                    // alphabet, a value of 1234567 gives index 7.
                    return s[(int)(BitConverter.ToUInt32(bytes, 0) % (uint)s.Length)];
                }).ToArray());
            }
        }

        public static string ToStringNulavel(this object source)
        {
            // Null becomes "" instead of propagating, so callers can concatenate or compare
            // without a null check.
            return source?.ToString() ?? "";
        }

        /// <summary>
        /// Retorna a string sem nenhum acento ou caracteres especiais
        /// </summary>
        public static string RemoverAcentos(this string texto)
        {
            if (string.IsNullOrEmpty(texto))
                return texto;

            // FormD splits an accented letter into its base letter plus a combining mark. "á"
            // becomes 'a' followed by a combining acute, and dropping the NonSpacingMark
            // characters below leaves "a". "ç" ends as "c" the same way.
            var stFormD = texto.Normalize(NormalizationForm.FormD);
            var sb = new System.Text.StringBuilder();

            foreach (var ch in stFormD)
            {
                var uc = CharUnicodeInfo.GetUnicodeCategory(ch);
                if (uc != UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Matches an HTML-style entity such as "&amp;aacute;" and captures the name between
        /// "&amp;" and ";".
        /// </summary>
        public static readonly Regex ReHtml = new Regex(@"\&(\w+)\;", RegexOptions.Compiled);
        /// <summary>
        /// Matches a tag of the form "&lt;%Name%&gt;" and captures the word inside.
        /// </summary>
        public static readonly Regex ReTagsInterfocus = new Regex(@"\<%(\w+)\%>", RegexOptions.Compiled);

        /// <summary>
        /// Accepts one or more integers, each optionally negative, separated by commas with no
        /// spaces, such as "1,-2,30". An empty string or a trailing comma does not match.
        /// </summary>
        private static readonly Regex ReNumerosVirgula = new Regex("^-?\\d+(,-?\\d+)*$", RegexOptions.Compiled);
        /// <summary>
        /// Maps entity names to the characters they stand for. Lookup is case-sensitive, which is
        /// why upper- and lower-case accented letters each have their own key.
        /// </summary>
        private static readonly Dictionary<string, string> tagsTexto = new Dictionary<string, string>
                                                                           {
                                                                               {"aacute", "á"},
                                                                               {"acirc", "â"},
                                                                               {"agrave", "à"},
                                                                               {"atilde", "ã"},
                                                                               {"ccedil", "ç"},
                                                                               {"eacute", "é"},
                                                                               {"ecirc", "ê"},
                                                                               {"iacute", "í"},
                                                                               {"oacute", "ó"},
                                                                               {"ocirc", "ô"},
                                                                               {"otilde", "õ"},
                                                                               {"uacute", "ú"},
                                                                               {"uuml", "ü"},
                                                                               {"Aacute", "Á"},
                                                                               {"Acirc", "Â"},
                                                                               {"Agrave", "À"},
                                                                               {"Atilde", "Ã"},
                                                                               {"Ccedil", "Ç"},
                                                                               {"Eacute", "É"},
                                                                               {"Ecirc", "Ê"},
                                                                               {"Iacute", "Í"},
                                                                               {"Oacute", "Ó"},
                                                                               {"Ocirc", "Ô"},
                                                                               {"Otilde", "Õ"},
                                                                               {"Uacute", "Ú"},
                                                                               {"Uuml", "Ü"},
                                                                               {"ordf", "ª"},
                                                                               {"Ordf", "ª"},
                                                                               {"lt", "<"},
                                                                               {"gt", ">"},
                                                                               {"amp", "&"},
                                                                               {"uml", "¨"},
                                                                               {"acute", "´"},
                                                                               {"tilde", "~"},
                                                                               {"grave", "`"}
                                                                           };

        /// <summary>
        /// Verifica se todos os caracteres da string são iguais
        /// </summary>
        public static bool TodosCaracteresIguais(this string source)
        {
            // Null, empty and whitespace-only strings give false, so a blank value is never
            // treated as repeated. A single character gives true.
            if (string.IsNullOrWhiteSpace(source))
                return false;

            char caractere = source[0];

            foreach (var caractereAtual in source)
            {
                if (caractere != caractereAtual)
                    return false;
            }

            return true;
        }

        public static bool ValidaSenhaForte(this string source, string expressao)
        {
            // The pattern comes from the caller and is compiled on each call. A null source makes
            // IsMatch throw.
            Regex regex = new Regex(expressao);
            return regex.IsMatch(source);
        }

        public static bool ValidaTelefone(this string source, string expressao)
        {
            Regex regex = new Regex(expressao);
            return regex.IsMatch(source);
        }

        /// <summary>
        /// Remove tabulações e substitui quebras de linha e sequências de espaços pelo valor padrão informado
        /// </summary>
        public static string RemoveQuebraDeLinhaOuEspaco(this string source, string valorDefault = " ")
        {
            if (source != null)
            {
                string quebraLinha = Environment.NewLine;
                char quebraLinhaCaracter = '\n';

                // Tabs are deleted rather than replaced, so "a\tb" becomes "ab". This runs before
                // the whitespace collapse below, which would otherwise turn the tab into
                // valorDefault.
                source = source.Replace('\t'.ToString(), "");
                // Environment.NewLine is replaced before the lone '\n', so a platform line break
                // counts as one separator. Where NewLine is "\r\n", "a\r\nb" becomes "a b" rather
                // than two separators.
                source = source.Replace(quebraLinha, valorDefault);
                source = source.Replace(quebraLinhaCaracter.ToString(), valorDefault);
                // Any remaining run of whitespace, including spaces inserted above, collapses to
                // one valorDefault. With valorDefault "-", "a\n  b" first becomes "a-  b" and then
                // "a--b".
                source = Regex.Replace(source, @"(\s+)", valorDefault);
            }

            return source;
        }

        /// <summary>
        /// Verifica se a string possui apenas letras maiúsculas
        /// </summary>
        public static bool IsAllUpperCase(this string input)
        {
            // Characters that are not letters are ignored, so "ABC-1" and "" both give true.
            foreach (var t in input)
            {
                if (char.IsLetter(t) && !char.IsUpper(t))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Verifica se a string possui apenas letras minúsculas
        /// </summary>
        public static bool IsAllLowerCase(this string input)
        {
            foreach (var t in input)
            {
                if (char.IsLetter(t) && !char.IsLower(t))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Verifica se uma string possui apenas letras inglesas e números
        /// </summary>
        public static bool IsOnlyEnglishLetter(this string input)
        {
            // The * quantifier lets the empty string match, so "" gives true.
            return Regex.IsMatch(input, "^[a-zA-Z0-9]*$");
        }

        /// <summary>
        /// Remove todos os caracteres que não são números e retorna apenas os números de uma string
        /// </summary>
        public static string RemoverLetras(this string texto)
        {
            // Null and empty input are returned as they are.
            if (string.IsNullOrEmpty(texto))
                return texto;

            var regex = new Regex("[^\\d]");
            return regex.Replace(texto, "");
        }

        /// <summary>
        /// Remove todos os números de uma string e retorna apenas as letras de uma string
        /// </summary>
        public static string RemoverNumeros(this string texto)
        {
            if (string.IsNullOrEmpty(texto))
                return texto;

            var regex = new Regex("[\\d]");
            return regex.Replace(texto, "");
        }

        /// <summary>
        /// CPF with valid mod-11 check digits; the mask is ignored, repeated digits are refused.
        /// </summary>
        public static bool ValidaCpf(this string source)
        {
            // Nine weights for the nine base digits. The first check digit sits at index 9 and the
            // second at index 10.
            return ValidaDocumento(source, 11, new[] { 10, 9, 8, 7, 6, 5, 4, 3, 2 });
        }

        /// <summary>
        /// CNPJ with valid mod-11 check digits; the mask is ignored, repeated digits are refused.
        /// </summary>
        public static bool ValidaCnpj(this string source)
        {
            // Twelve weights for the twelve base digits. The first check digit sits at index 12
            // and the second at index 13.
            return ValidaDocumento(source, 14, new[] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 });
        }

        /// <summary>
        /// Each check digit is the mod-11 rest of the digits before it times the weights (one more
        /// weight, at the front, for the second digit): a rest under 2 gives 0, else 11 - rest.
        /// </summary>
        private static bool ValidaDocumento(string source, int tamanho, int[] pesos)
        {
            // RemoveMascara returns null for null or blank input, which the null test below turns
            // into false.
            var digitos = source.RemoveMascara();
            // Repeated digits are refused up front because they pass the arithmetic. For eleven
            // 1s, the sum is 54 and 54 % 11 is 10, which gives check digit 1, so they would
            // otherwise validate.
            if (digitos == null || digitos.Length != tamanho || digitos.TodosCaracteresIguais())
                return false;

            for (int d = 0; d < 2; d++)
            {
                // The second pass puts one extra weight in front. For CPF that is 11 before 10..2,
                // and for CNPJ 6 before 5,4,3,2,... The extra weight covers the first check digit
                // now included in the sum.
                var pesosDigito = d == 0 ? pesos : new[] { pesos[0] + 1 }.Concat(pesos).ToArray();
                int soma = 0;
                for (int i = 0; i < pesosDigito.Length; i++)
                    soma += (digitos[i] - '0') * pesosDigito[i];
                // If the weighted sum is 295, the rest is 9 and the expected digit is 11 - 9 = 2.
                // If the sum is 286, the rest is 0 and the expected digit is 0.
                int resto = soma % 11;
                // pesosDigito.Length is also the position of the digit being checked. That is 9
                // then 10 for CPF, and 12 then 13 for CNPJ.
                if (digitos[pesosDigito.Length] - '0' != (resto < 2 ? 0 : 11 - resto))
                    return false;
            }
            return true;
        }
    }
}
