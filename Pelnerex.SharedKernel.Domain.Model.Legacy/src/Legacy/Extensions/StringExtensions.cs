/*
 * Provides independent string helpers for whitespace, casing, accent stripping, truncation, digit
 * extraction, initials and name abbreviation. HasAccentuation is built on RemoveAccentuation. Null
 * and empty input is handled differently from method to method: some return it, some return empty,
 * and ToUpperFirstChar throws.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Pelnerex.SharedKernel.Domain.Model.Legacy.Extensions
{
    public static class StringExtensions
    {
        public static string RemoveLineBreakOrWhiteSpace(this string source, string replacement = "")
        {
            if (source != null)
            {
                // Each run of whitespace, including line breaks and tabs, becomes one replacement,
                // so "a \n b" gives "ab" by default.
                source = Regex.Replace(source, @"\s+", replacement);
            }
            return source;
        }

        public static string ToCamelCase(this string source)
        {
            if (!string.IsNullOrWhiteSpace(source))
            {
                // Only the first character is lowered, so "NomeCompleto" becomes "nomeCompleto";
                // whitespace-only input comes back unchanged.
                return source.Substring(0, 1).ToLower() + source.Substring(1);
            }

            return source;
        }

        public static string ToUpperFirstChar(this string input)
        {
            // Unlike FromCamelToPascalCase, which turns null or empty into an empty string, this
            // method throws.
            if (input == null) throw new ArgumentNullException(nameof(input));
            if (input == "") throw new ArgumentException($"{nameof(input)} cannot be empty", nameof(input));
            return input.First().ToString().ToUpper() + input.Substring(1);
        }

        public static string FromCamelToPascalCase(this string source)
        {
            if (string.IsNullOrEmpty(source))
            {
                return string.Empty;
            }

            return char.ToUpper(source[0]) + source.Substring(1);
        }

        public static string RemoveAccentuation(this string texto)
        {
            if (string.IsNullOrEmpty(texto))
            {
                return texto;
            }

            // FormD splits an accented letter into its base letter plus combining marks, and the
            // loop drops the NonSpacingMark characters, so "ação" becomes "acao".
            var normalizedText = texto.Normalize(NormalizationForm.FormD);
            var sb = new StringBuilder();

            foreach (var c in normalizedText)
            {
                var unicodeCategory = CharUnicodeInfo.GetUnicodeCategory(c);
                if (unicodeCategory != UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(c);
                }
            }

            return sb.ToString();
        }

        public static bool HasAccentuation(this string texto)
        {
            // This returns true when stripping the marks changes the text; null gives null on both
            // sides and so returns false.
            var textoSemAcentuacao = texto.RemoveAccentuation();
            return texto != textoSemAcentuacao;
        }

        public static string Truncate(this string value, int maxLength, string indicator = null)
        {
            // The first maxLength characters are kept, followed by the indicator, so ("abcdef", 3,
            // "...") gives "abc..." and the result can be longer than maxLength.
            if (string.IsNullOrEmpty(value) || value.Length <= maxLength || maxLength <= 0) return value;
            return value[..maxLength] + indicator;
        }

        public static string RemoveMask(this string source, string valorDefault = null)
        {
            if (string.IsNullOrWhiteSpace(source))
            {
                return valorDefault;
            }

            // Only digits are kept, so "123.456-78" gives "12345678"; input with no digits gives
            // "", not valorDefault.
            return new string(source.Where(char.IsDigit).ToArray());
        }

        public static bool HasNumber(this string source)
        {
            return source != null && source.Any(char.IsDigit);
        }

        /// <summary>
        /// The default pattern is case-insensitive and removes everything except digits, a–z, the
        /// listed accented vowels, ç, and whitespace.
        /// </summary>
        public static string RemoveSpecialCharacters(this string source, string pattern = "(?i)[^0-9a-záéíóúàèìòùâêîôûãõç\\s]")
        {
            if (string.IsNullOrWhiteSpace(source))
            {
                return source;
            }

            Regex expression = new Regex(pattern);
            return expression.Replace(source, string.Empty);
        }

        public static string FirstCharUpper(string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            // Splitting on single spaces keeps empty pieces from doubled spaces, so the join
            // restores the spacing: "ana  MARIA" gives "Ana  Maria".
            string[] strings = text.Split(' ');
            for (int i = 0; i < strings.Length; i++)
            {
                strings[i] = strings[i].Trim();
                if (!string.IsNullOrEmpty(strings[i]))
                {
                    strings[i] = char.ToUpper(strings[i][0]) + strings[i].Substring(1).ToLower();
                }
            }
            return string.Join(" ", strings);
        }

        public static string GetInitials(string text)
        {
            // The pattern matches each letter that starts a word, and the result is the first and
            // last match joined by a space: "Ana Maria Souza" gives "A S", and a single word gives
            // "A ".
            var re = new Regex(@"\b(\p{L})");
            var matches = re.Matches(text).Cast<Match>().ToList();
            var secondMatch = matches.Count <= 1 ? null : matches.LastOrDefault()?.Value;
            return matches.FirstOrDefault()?.Value + " " + secondMatch;
        }

        public static string AbreviarNome(string nomeCompleto)
        {
            if (string.IsNullOrWhiteSpace(nomeCompleto))
            {
                return null;
            }

            // Middle words that match one of these when lowercased are kept whole instead of being
            // reduced to an initial.
            string[] preposicoes = { "da", "de", "do", "das", "dos" };

            var listaNomes = nomeCompleto.Split(' ');
            if (listaNomes.Length < 2)
            {
                return nomeCompleto;
            }

            var primeiroNome = listaNomes.First();
            var ultimoNome = listaNomes.Last();

            // Skip and Take select the words between the first and the last, so "Maria da Silva
            // Souza" gives "Maria da S. Souza".
            var collection = listaNomes.
                Skip(1)
                .Take(listaNomes.Length - 2)
                .Where(nome => nome.Length > 0)
                .Select(nome =>
                {
                    if (!preposicoes.Contains(nome.ToLower()))
                    {
                        // Empty entries from doubled spaces were dropped above.
                        return $"{nome[0]}.";
                    }
                    return nome;
                });

            return primeiroNome + " " + string.Join(" ", collection) + " " + ultimoNome;
        }
    }
}
