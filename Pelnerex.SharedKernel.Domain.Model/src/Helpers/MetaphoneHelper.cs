/*
 * Computes a Brazilian Portuguese phonetic key for text, and rewrites OData filter strings so that
 * comparisons on fields with a companion "…Metaphone" property compare phonetic keys instead.
 * ParseOData splits the filter at and/or. Each clause holding a quoted value is tried first
 * against a method-call pattern and then against a comparison-operator pattern. Reflection
 * confirms the Metaphone property exists before the field path is swapped and the literal is
 * encoded through Fonetizar. Fonetizar passes the input length to MetaphonePtBr, which folds case
 * and accents, collapses repeated consonants, then maps the letters in one pass. The class holds
 * no state.
 */
using System; 
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Diagnostics.CodeAnalysis;
using Pelnerex.SharedKernel.Domain.Model.Extensions;

namespace Pelnerex.SharedKernel.Domain.Model.Helpers
{
    public static class MetaphoneHelper
    {
        /// <summary>
        /// Returns null for null or empty input; otherwise the key is capped at the input's own
        /// length rather than MetaphonePtBr's default of 4. Example: "Chave" becomes "CHAVE"; CH
        /// followed by A gives X and skips the H, A is dropped since it does not start a word, V is
        /// kept and the final E is dropped, giving "XV".
        /// </summary>
        public static string Fonetizar(string paramStr)
        {
            if (string.IsNullOrEmpty(paramStr)) { return null; }

            return MetaphonePtBr(paramStr, paramStr.Length);
        }

        /// <summary>
        /// T supplies both the type whose properties are checked for single-segment fields and the
        /// assembly searched for entity types named in slash paths. Clauses without a single quote,
        /// and clauses whose field has no Metaphone counterpart, come back unchanged; the and/or
        /// words are put back afterwards in their original order.
        /// </summary>
        public static string ParseOData<T>(string stringFilterOData)
        {
            Type objType = typeof(T);

            Assembly assembly = Assembly.GetAssembly(objType);

            // Splitting and matching use separate patterns, and filterParts[k] is later rejoined
            // with operadorLogico[k]. Both patterns require whitespace around the operator, so a
            // field name containing "and" or "or" is not split.
            string[] filterParts = Regex.Split(stringFilterOData, @"\sand\s|\sor\s");
            Regex regexAndOr = new(@"\s(and)\s|\s(or)\s", RegexOptions.IgnoreCase);
            MatchCollection operadorLogico = regexAndOr.Matches(stringFilterOData);

            for (int i = 0; i < filterParts.Length; i++)
            {
                // Only clauses with a quoted literal are candidates, since the phonetic key
                // replaces the literal text.
                if (filterParts[i].Contains("'"))
                {
                    // 'campo' metodo 'parametro'                 
                    Regex regexMethodInvoke = new(@"\w\(tolower\(([a-zA-z].+)\),tolower\('(.+)'\)\)", RegexOptions.IgnoreCase);
                    // Group 1 is the text after the first "tolower(" up to the last "),tolower('"
                    // and group 2 is the text between the quotes; e.g.
                    // "contains(tolower(nome),tolower('joão'))" gives "nome" and "joão". The
                    // leading \w requires a function name before the parenthesis.
                    Match matchMethodInvoke = regexMethodInvoke.Match(filterParts[i]);

                    if (matchMethodInvoke.Success)
                    {
                        Group campo = matchMethodInvoke.Groups[1];
                        Group paramStr = matchMethodInvoke.Groups[2];
                        // A slash marks a navigation path such as "cliente/nome"; only the last
                        // two segments are taken, as entity and field.
                        string[] pathPropMetaphone = campo.ToString().Split("/");

                        if (pathPropMetaphone.Length > 1) // Busca por entidade composta com Metaphone
                        {
                            string nameField = pathPropMetaphone[^1];
                            string nameEntity = pathPropMetaphone[^2];

                            // For paths the existence check is made on the entity type looked up
                            // by name in T's assembly, not on T itself.
                            if (HasPropertyMetaphone(assembly, nameEntity.ToUpperFirstChar(), nameField.ToUpperFirstChar()))
                            {
                                string nameProp = "";

                                // Rebuilds the path keeping every segment but the last unchanged,
                                // followed by the last segment through ToCamelCase with
                                // "Metaphone" appended.
                                for (int k = 0; k < pathPropMetaphone.Length; k++)
                                {
                                    nameProp += k < pathPropMetaphone.Length - 1 ? (pathPropMetaphone[k] + "/") : (nameField.ToCamelCase() + "Metaphone");
                                }

                                // The lookarounds replace everything between the first "tolower("
                                // and the last ")," with the new path, leaving the surrounding
                                // calls intact. The next step replaces all text between the first
                                // and last quote with the key of the original literal; e.g. "joão"
                                // folds to "JOAO", and only the leading J survives, giving "J".
                                filterParts[i] = Regex.Replace(filterParts[i], @"(?<=tolower\().+(?=\)\,)", nameProp);
                                filterParts[i] = Regex.Replace(filterParts[i], @"(?<=').+(?=')", Fonetizar(paramStr.ToString()));
                            }
                        }
                        else // Busca por diretamente em uma entidade com Metaphone
                        {
                            // Single-segment fields are checked directly on T, using the
                            // ToUpperFirstChar form plus "Metaphone"; the filter then receives the
                            // ToCamelCase form of that name.
                            string metaphone = campo.ToString().ToUpperFirstChar() + "Metaphone";
                            if (objType.GetProperty(metaphone) != null)
                            {
                                // Replaces each run of word characters sitting directly between
                                // parentheses, which is the field inside tolower(...); the quoted
                                // literal is not matched because quotes are not word characters.
                                filterParts[i] = Regex.Replace(filterParts[i], @"(?<=\()\w+(?=\))",metaphone.ToCamelCase());
                                filterParts[i] = Regex.Replace(filterParts[i], @"(?<=').+(?=')",  Fonetizar(paramStr.ToString()));
                            }
                        }
                    }

                    // campo operador 'parametro'                   
                    Regex regexOperateSearch = new(@"(.+)\s\w\w\s'(.+)'", RegexOptions.IgnoreCase);
                    // Tried on the clause as it stands after the method-call step. Group 1 is
                    // everything before a space, a two-letter operator, a space and a quoted
                    // value; e.g. "nome eq 'maria'" gives "nome" and "maria".
                    Match matchOperateSearch = regexOperateSearch.Match(filterParts[i]);

                    if (matchOperateSearch.Success)
                    {
                        Group campo = matchOperateSearch.Groups[1];
                        Group paramStr = matchOperateSearch.Groups[2];
                        
                        string[] pathPropMetaphone = campo.ToString().Split("/");
                        
                        if (pathPropMetaphone.Length > 1) // Busca por entidade composta com Metaphone
                        {
                            string nameField = pathPropMetaphone[^1];
                            string nameEntity = pathPropMetaphone[^2];

                            if (HasPropertyMetaphone(assembly, nameEntity.ToUpperFirstChar(), nameField.ToUpperFirstChar()))
                            {
                                string nameProp = "";
                                for (int k = 0; k < pathPropMetaphone.Length; k++)
                                {
                                    nameProp += k < pathPropMetaphone.Length - 1 ? (pathPropMetaphone[k] + "/") : (nameField.ToCamelCase() + "Metaphone");
                                }

                                // Replaces the leading run of non-space characters, which is the
                                // whole path before the operator.
                                filterParts[i] = Regex.Replace(filterParts[i], @"(?<=^)([^\s]+)", nameProp);
                                filterParts[i] = Regex.Replace(filterParts[i], @"(?<=').+(?=')", Fonetizar(paramStr.ToString()));
                            }
                        }
                        else // Busca por diretamente em uma entidade com Metaphone
                        {
                            string metaphone = campo.ToString().ToUpperFirstChar() + "Metaphone";
                            if (objType.GetProperty(metaphone) != null)
                            {
                                // Only a leading run of word characters followed by whitespace is
                                // replaced, so the operator and literal keep their text until the
                                // literal is encoded next.
                                filterParts[i] = Regex.Replace(filterParts[i], @"^\w+(?=\s)", metaphone.ToCamelCase());
                                filterParts[i] = Regex.Replace(filterParts[i], @"(?<=').+(?=')", Fonetizar(paramStr.ToString()));
                            }
                        }
                    }
                    
                }
            }

            stringFilterOData = string.Empty;

            for (int i = 0; i < filterParts.Length; i++)
            {
                // Each part is followed by the operator matched after it, trimmed but with its
                // original casing. The last part gets an empty operator, so the two trailing
                // spaces it leaves are removed by TrimEnd; e.g. parts "a" and "b" with one match "
                // and " give "a and b".
                string s = (i < operadorLogico.Count) ? operadorLogico[i]?.ToString().Trim() : "";

                stringFilterOData += filterParts[i] + " " + s + " ";
            }

            return stringFilterOData.TrimEnd();
        }

        /// <summary>
        /// Besides letters, the key can contain the digits 1, 2 and 3, which this pass emits for
        /// LH, word-edge or doubled R, and NH, plus any digits copied from the input.
        /// </summary>
        private static string MetaphonePtBr(string paramStr, int length = 4)
        {
            string token = "";
            // Upper-casing runs before RemoveAcento so lowercase accented letters reach it as the
            // uppercase forms it maps.
            paramStr = paramStr.ToUpper();

            foreach (char c in paramStr)
            {
                token += RemoveAcento(c);
            }
                        
            // Remove consoantes duplicadas
            MatchCollection matches = Regex.Matches(token, @"B{2,}|C{2,}|D{2,}|F{2,}|G{2,}|H{2,}|J{2,}|K{2,}|L{2,}|M{2,}|N{2,}|P{2,}|T{2,}|V{2,}|W{2,}|X{2,}|Z{2,}");
            // Every run of two or more of the listed consonants collapses to one letter, e.g.
            // "ANNA" becomes "ANA". R and S are not listed because RR, SS and SC get their own
            // codes in the pass below.
            foreach (Match match in matches)
            {
                string consoante = match.ToString();
                token = token.Replace(consoante, consoante[0].ToString());
            }

            string result = "";
            int tokenLenth = token.Length;
            // '\0' stands for the position before the start, so the first letter counts as
            // following a word edge.
            char previousChar = '\0';

            // The limit is checked before each character, so a two-letter append such as KS or SK
            // can leave the key one character past it.
            for (int i = 0; i < tokenLenth && result.Length < length; i++)
            {
                char actualChar = token[i];
                switch (actualChar)
                {
                    // Digits pass through unchanged and count toward the limit.
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                    case '0':
                        {
                            result += actualChar; // keeps the number
                        }
                        break;
                    ///// Vogais

                    case 'A':
                    case 'E':
                    case 'I':
                    case 'O':
                    case 'U':
                        {
                            // Vowels are kept only at the start of a word; elsewhere they add
                            // nothing but still become previousChar for the next letter.
                            if (IsWordEdge(previousChar))
                            {
                                result += actualChar;
                            }
                        }
                        break;
                    ///// Casos especiais

                    case 'L':
                        {
                            // LH gives "1"; the H is not skipped but adds nothing on the next pass
                            // because it does not start a word. L before a vowel or at a word
                            // start gives L, and any other L is dropped, e.g. the L in "SALTO".
                            char nextChar = i + 1 < token.Length ? token[i + 1] : '\0';

                            if (nextChar == 'H')
                            {
                                result += "1";
                            }
                            else if (IsVowel(nextChar) || IsWordEdge(previousChar))
                            {
                                result += "L";
                            }
                        }
                        break;
                    case 'P':
                    case 'T':
                        {
                            char nextChar = i + 1 < token.Length ? token[i + 1] : '\0';

                            // PH becomes F and TH becomes T, skipping the H; otherwise the letter
                            // is kept.
                            if (nextChar == 'H')
                            {
                                if (actualChar == 'P')
                                    result += "F";
                                else
                                    result += "T";

                                i++;
                            }
                            else
                            {
                                result += actualChar;
                            }
                        }

                        break;
                    case 'B':
                    case 'D':
                    case 'F':
                    case 'J':
                    case 'K':
                    case 'M':
                    case 'V':

                        {
                            result += actualChar;

                        }
                        break;
                    case 'G':
                        {
                            char nextChar = i + 1 < token.Length ? token[i + 1] : '\0';

                            // GH before a vowel adds nothing, and the H then adds nothing since it
                            // is not at a word start; GH before a consonant or the end gives G. GE
                            // and GI give J, and any other follower gives G.
                            switch (nextChar)
                            {
                                case 'H':
                                    {
                                        char charAfterGH = i + 2 < token.Length ? token[i + 2] : '\0';

                                        if (IsVowel(charAfterGH) == false)
                                        {
                                            result += "G";
                                        }
                                    }

                                    break;
                                case 'E':
                                case 'I':
                                    result += "J";
                                    break;
                                default:
                                    result += "G";
                                    break;
                            }
                        }
                        break;
                    case 'R':
                        {
                            char nextChar = i + 1 < token.Length ? token[i + 1] : '\0';

                            if (IsWordEdge(previousChar) || IsWordEdge(nextChar))
                            {
                                result += "2";
                            }
                            else if (nextChar == 'R')
                            {
                                result += "2";
                                i++;
                            }
                            else if (IsVowel(previousChar) && IsVowel(nextChar))
                            {
                                result += "R";
                                i++;
                            }
                            else
                            {
                                result += "R";
                            }
                        }
                        break;
                    case 'Z':
                        {
                            char nextChar = i + 1 < token.Length ? token[i + 1] : '\0';

                            // Z at the end of a word becomes S; elsewhere it stays Z.
                            if (IsWordEdge(nextChar))
                            {
                                result += "S";
                            }
                            else
                            {
                                result += "Z";
                            }
                        }
                        break;
                    case 'N':
                        {
                            char nextChar = i + 1 < token.Length ? token[i + 1] : '\0';

                            // N at the end of a word becomes M, NH becomes "3" with the H skipped,
                            // and an N right after another N is dropped.
                            if (IsWordEdge(nextChar))
                            {
                                result += "M";
                            }
                            else if (nextChar == 'H')
                            {
                                result += "3";
                                i++;
                            }
                            else if (previousChar != 'N')
                            {
                                result += "N";
                            }

                        }
                        break;
                    case 'S':
                        {
                            char nextChar = i + 1 < token.Length ? token[i + 1] : '\0';

                            // Checked in order: SS gives S with the second S skipped, SH gives X
                            // with the H skipped, S between vowels gives Z, SC depends on the
                            // letter after the C, and any other S gives S.
                            if (nextChar == 'S')
                            {
                                result += "S";
                                i++;
                            }
                            else if (nextChar == 'H')
                            {
                                result += "X";
                                i++;
                            }
                            else if (IsVowel(previousChar) && IsVowel(nextChar))
                            {
                                result += "Z";
                            }
                            else if (nextChar == 'C')
                            {
                                char charAfterSC = i + 2 < token.Length ? token[i + 2] : '\0';

                                // SCE/SCI give S and SCA/SCO/SCU give SK, both skipping the C and
                                // vowel; SCH gives X skipping C and H; SC before anything else
                                // gives S with only the C skipped, leaving the next letter for the
                                // next pass.
                                switch (charAfterSC)
                                {
                                    case 'E':
                                    case 'I':
                                        {
                                            result += "S";
                                            i += 2;
                                        }

                                        break;
                                    case 'A':
                                    case 'O':
                                    case 'U':

                                        result += "SK";
                                        i += 2;
                                        break;
                                    case 'H':
                                        result += "X";
                                        i += 2;
                                        break;
                                    default:
                                        result += "S";
                                        i++;
                                        break;
                                }
                            }
                            else
                            {
                                result += "S";
                            }
                        }
                        break;
                    case 'X':
                        {

                            // charTwoBefore is the character two places back, or '\0' near the start.
                            char charTwoBefore = i - 2 < 0 ? '\0' : token[i - 2];
                            // X at the end of a word gives X. After E: EX plus a vowel gives Z
                            // when that E starts the word, as in "EXAME" where charTwoBefore is
                            // '\0'; elsewhere EXE/EXI give X and other vowels KS, both skipping
                            // that vowel. EXC gives S skipping the C, EXP and EXT give S, and
                            // anything else gives KS.
                            char charAfterX = i + 1 < token.Length ? token[i + 1] : '\0';

                            // Final
                            if (IsWordEdge(charAfterX))
                            {
                                result += "X";
                            }
                            else if (previousChar == 'E')
                            {

                                if (IsVowel(charAfterX))
                                {
                                    if (IsWordEdge(charTwoBefore))
                                    {
                                        result += "Z";
                                    }
                                    else
                                    {
                                        if (charAfterX == 'E' || charAfterX == 'I')
                                        {
                                            result += "X";
                                            i++;
                                        }
                                        else
                                        {
                                            result += "KS";
                                            i++;
                                        }
                                    }
                                }
                                else if (charAfterX == 'C')
                                {
                                    result += "S";
                                    i++;
                                }
                                else if (charAfterX == 'P' || charAfterX == 'T')
                                {
                                    result += "S";
                                }
                                else
                                {
                                    result += "KS";
                                }
                            }
                            else
                            {
                                // When X does not follow E: after a vowel preceded by one of the
                                // listed letters it gives X, e.g. "BAIXO" where A precedes I;
                                // after a vowel preceded by anything else it gives KS, e.g. "TAXI"
                                // where T precedes A; after a consonant, or at the very start, it
                                // gives X.
                                if (IsVowel(previousChar) && (charTwoBefore == 'E' || charTwoBefore == 'I'))
                                {
                                    result += "X";
                                }
                                else if (IsVowel(previousChar))
                                {
                                    if (charTwoBefore == 'A' ||
                                        charTwoBefore == 'C' ||
                                        charTwoBefore == 'E' ||
                                        charTwoBefore == 'O' ||
                                        charTwoBefore == 'U' ||
                                        charTwoBefore == 'G' ||
                                        charTwoBefore == 'I' ||
                                        charTwoBefore == 'K' ||
                                        charTwoBefore == 'L' ||
                                        charTwoBefore == 'R' ||
                                        charTwoBefore == 'X')
                                    {
                                        result += "X";
                                    }
                                    else
                                    {
                                        result += "KS";
                                    }
                                }
                                else
                                {
                                    result += "X";
                                }
                            }
                        }
                        break;
                    case 'C':
                        {
                            char charAfterC = i + 1 < token.Length ? token[i + 1] : '\0';

                            // CK and CQ add nothing for the C, leaving the K or Q to give K. CE
                            // and CI give S. CHR gives K and any other CH gives X, with the H
                            // skipped either way. Every other C, including a final one, gives K.
                            switch (charAfterC)
                            {
                                case 'K':
                                case 'Q':
                                    {
                                        break;
                                    }
                                case 'E':
                                case 'I':
                                    {
                                        result += "S";
                                    }
                                    break;
                                case 'H':

                                    char charAfterCH = i + 2 < token.Length ? token[i + 2] : '\0';

                                    if (charAfterCH == 'R')
                                    {
                                        result += "K";
                                    }
                                    else
                                    {
                                        result += "X";
                                    }

                                    i++;

                                    break;
                                default:
                                    result += "K";
                                    break;
                            }
                        }
                        break;
                    case 'H':
                        {
                            // An H at a word start followed by a vowel emits that vowel and skips
                            // it, since the vowel would otherwise be dropped for not starting the
                            // word. Any other H adds nothing.
                            if (IsWordEdge(previousChar))
                            {
                                char charAfterH = i + 1 < token.Length ? token[i + 1] : '\0';

                                if (IsVowel(charAfterH))
                                {
                                    result += charAfterH;
                                    i++;
                                }
                            }
                        }

                        break;
                    case 'Q':
                        {
                            // Q always gives K; a following U is a vowel not at a word start, so
                            // it adds nothing.
                            result += "K";
                        }
                        break;
                    case 'W':
                        {
                            char charAfterW = i + 1 < token.Length ? token[i + 1] : '\0';

                            // W before a vowel gives V; otherwise it is dropped.
                            if (IsVowel(charAfterW))
                            {
                                result += "V";
                            }
                        }
                        break;
                    case 'Ç':
                        {
                            // Ç reaches this switch unchanged because RemoveAcento does not map
                            // it.
                            result += "S";
                        }
                        break;
                }


                // previousChar is the letter this pass started on; a letter skipped by i++ never
                // becomes previousChar. Characters matching no case, such as spaces or
                // punctuation, add nothing but still update it, so a space makes the next letter a
                // word start.
                previousChar = actualChar;


            }

            return result;
        }

        /// <summary>
        /// Only the five plain uppercase vowels count; Y has already been folded to I, and '\0' is
        /// not a vowel.
        /// </summary>
        private static bool IsVowel(char paramChar)
        {
            switch (paramChar)
            {
                case 'A':
                case 'E':
                case 'I':
                case 'O':
                case 'U':
                    {
                        return true;
                    }
            }

            return false;
        }

        /// <summary>
        /// Folds uppercase accented vowels to plain ones and also maps Y to I; any other character,
        /// including Ç, is returned unchanged.
        /// </summary>
        private static char RemoveAcento(char paramChar)
        {
            switch (paramChar)
            {
                case 'À':
                case 'Á':
                case 'Â':
                case 'Ã':
                case 'Ä':
                    return 'A';
                case 'È':
                case 'É':
                case 'Ê':
                case 'Ë':
                case 'Ẽ':
                    return 'E';
                case 'Y':
                case 'Ì':
                case 'Í':
                case 'Î':
                case 'Ï':
                case 'Ĩ':
                    return 'I';
                case 'Ò':
                case 'Ó':
                case 'Ô':
                case 'Õ':
                case 'Ö':
                    return 'O';
                case 'Ù':
                case 'Ú':
                case 'Û':
                case 'Ü':
                case 'Ũ':
                    return 'U';
                default:
                    return paramChar;
            }
        }

        /// <summary>
        /// A word edge is the '\0' used for positions outside the string, a space, a line feed (10)
        /// or a tab (9); other punctuation does not count, so a hyphen does not start a new word.
        /// </summary>
        private static bool IsWordEdge(char char1)
        {
            return char1 == 0 || char1 == ' ' || char1 == 10 || char1 == 9;
        }

        /// <summary>
        /// FullName's first comma-separated part is the assembly's simple name, so the lookup only
        /// finds entity types in the "{simple name}.Entities" namespace. Returns false when that
        /// type or its "{fieldName}Metaphone" property is absent.
        /// </summary>
        private static bool HasPropertyMetaphone(Assembly assembly, string entityName, string fieldName)
        {
            string domainName = assembly.FullName.Split(",").FirstOrDefault();

            Type type = assembly.GetType($"{domainName}.Entities.{entityName}");
            if (type != null && type.GetProperty(fieldName + "Metaphone") != null)
            {
                return true;
            }
            
            return false;
        }
    }
}
