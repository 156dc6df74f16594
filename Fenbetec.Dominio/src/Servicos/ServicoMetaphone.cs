/*
 * Turns text into a Portuguese phonetic key, so spellings that sound alike give the same code.
 * Input is first upper-cased and stripped of accents (Y becomes I). Runs of a doubled consonant,
 * other than R and S, are then collapsed to one letter. A single pass then walks the letters,
 * using the previous letter and up to two following letters to emit key characters. Vowels survive
 * only at word starts, and the digits 1, 2 and 3 in the key stand for LH, strong R and NH. Both
 * public entry points share this pass and differ only in how long the key may grow.
 */
using System;
using System.Text.RegularExpressions;

namespace Fenbetec.Dominio.Servicos
{
    /// <summary>
    /// Metodo Metaphone adaptado
    /// </summary>
    public static class ServicoMetaphone
    {
        /// <summary>
        /// Fonetiza a string
        /// </summary>
        /// <param name="paramStr"></param>
        /// <returns></returns>
        public static string Fonetizar(string paramStr)
        {
            // Null or empty input yields null rather than an empty key.
            if (string.IsNullOrEmpty(paramStr))
            {
                return null;
            }
            // The cap is the input length, so the whole text is keyed; e.g. "CHAVE" gives "XV" (C
            // plus H gives X and skips H, the A and E are not at a word start, V stays V).
            return MetaphonePtBr(paramStr, paramStr.Length);
        }

        /// <summary>
        /// Fonetiza o começo das palavras
        /// </summary>
        /// <param name="paramStr"></param>
        /// <returns></returns>
        public static string FonetizarComecoPalavra(string paramStr)
        {
            // Uses the default cap of four characters; empty input gives an empty string because
            // both loops do nothing.
            return MetaphonePtBr(paramStr);
        }

        /// <summary>
        /// length is checked before each letter is handled, so a step that emits two characters
        /// ("SK" or "KS") can push the key one past the cap.
        /// </summary>
        private static string MetaphonePtBr(string paramStr, int length = 4)
        {
            string str = "";
            // Upper-casing first lets every switch below test capitals only; it also turns ç into
            // Ç, which RemoveAcento passes through and the main loop codes as S.
            paramStr = paramStr.ToUpper();
            foreach (var x in paramStr)
            {
                str += RemoveAcento(x);
            }

            // Each run of a repeated listed consonant is replaced everywhere by its single letter,
            // e.g. "BATTISTA" becomes "BATISTA"; R and S are not listed so the RR and SS rules
            // below still see both letters.
            foreach (var nc in Regex.Matches(str, "B{2,}|C{2,}|D{2,}|F{2,}|G{2,}|H{2,}|J{2,}|K{2,}|L{2,}|M{2,}|N{2,}|P{2,}|T{2,}|V{2,}|W{2,}|X{2,}|Z{2,}"))
            {
                var ncStr = nc.ToString();
                // String.Replace changes every occurrence, so when a later match has the same
                // text, it finds nothing left to replace.
                str = str.Replace(ncStr, ncStr[0] + "");
            }

            var met = "";
            var strlength = str.Length;
            // '\0' marks the position before the text; IsWordEdge treats it like a space, so the
            // first letter counts as a word start.
            char prev = '\0';

            for (var i = 0; i < strlength; i++)
            {
                // Once the cap is reached the remaining letters are skipped rather than breaking
                // out; prev stops updating, which has no effect since nothing more is appended.
                if (met.Length >= length)
                {
                    continue;
                }
                var C = str[i];
                switch (C)
                {
                    case '0':
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                        met += C;
                        break;

                    case 'A':
                    case 'E':
                    case 'I':
                    case 'O':
                    case 'U':
                        // Vowels appear in the key only at the start of a word; elsewhere they
                        // only steer neighbouring consonants through prev and CL.
                        if (IsWordEdge(prev))
                        {
                            met += C;
                        }
                        break;
                    case 'L':
                        // Lookahead past the end reads as '\0', so a letter at the end of the text
                        // sees a word edge; the same pattern repeats in the cases below.
                        char CL = i + 1 < str.Length ? str[i + 1] : '\0';
                        if (CL == 'H')
                        {
                            // LH becomes "1"; the H is not skipped, but the H case stays silent
                            // because prev is then L, not a word edge.
                            met += "1";
                        }
                        else if (IsVowel(CL) || IsWordEdge(prev))
                        {
                            // L is kept before a vowel or at a word start; before a consonant or
                            // at the end of a word it is dropped.
                            met += 'L';
                        }
                        break;

                    case 'P':
                    case 'T':
                        CL = i + 1 < str.Length ? str[i + 1] : '\0';
                        if (CL == 'H')
                        {
                            // PH sounds as F and TH as T; i += 1 skips the H so it is not handled
                            // again.
                            met += (C == 'P') ? 'F' : 'T';
                            i += 1;
                        }
                        else
                            met += C;
                        break;

                    case 'B':
                    case 'D':
                    case 'F':
                    case 'J':
                    case 'K':
                    case 'M':
                    case 'V':
                        met += C;
                        break;
                    case 'G':
                        CL = (i + 1) < str.Length ? str[i + 1] : '\0';
                        switch (CL)
                        {
                            case 'H':
                                // GH emits G only when the letter after H is not a vowel; before a
                                // vowel nothing is emitted, and the following H is silent because
                                // prev is G.
                                if (!IsVowel((i + 2) < str.Length ? str[i + 2] : '\0'))
                                {
                                    met += 'G';
                                }
                                break;

                            case 'E':
                            case 'I':
                                // GE and GI sound as J.
                                met += 'J';
                                break;

                            default:
                                met += 'G';
                                break;
                        }
                        break;
                    case 'R':
                        CL = (i + 1) < str.Length ? str[i + 1] : '\0';
                        // R at the start or end of a word is the strong R, coded 2; e.g. "ROSA"
                        // gives "2Z".
                        if (IsWordEdge(prev) || IsWordEdge(CL))
                        {
                            met += '2';
                        }
                        else if (CL == 'R')
                        {
                            // RR is also the strong R; skipping the second R keeps it from being
                            // coded again.
                            met += '2';
                            i += 1;
                        }
                        else if (IsVowel(prev) && IsVowel(CL))
                        {
                            // An R between vowels stays R, and i += 1 skips the following vowel,
                            // so prev for the next letter is R rather than that vowel.
                            met += 'R';
                            i += 1;
                        }
                        else
                            met += 'R';
                        break;

                    case 'Z':
                        CL = i + 1 < str.Length ? str[i + 1] : '\0';
                        // Z at the end of a word sounds as S.
                        met += IsWordEdge(CL) ? 'S' : 'Z';
                        break;

                    case 'N':
                        CL = i + 1 < str.Length ? str[i + 1] : '\0';

                        // A final N is coded M, so words ending in M and N key alike.
                        if (IsWordEdge(CL))
                            met += 'M';
                        else if (CL == 'H')
                        {
                            // NH becomes 3 and the H is skipped.
                            met += '3';
                            i += 1;
                        }
                        else
                        {
                            // prev is the raw previous letter, so an N right after another N adds
                            // nothing more.
                            if (prev != 'N')
                                met += 'N';
                        }
                        break;

                    case 'S':
                        CL = i + 1 < str.Length ? str[i + 1] : '\0';
                        // SS is one S sound; the second S is skipped.
                        if (CL == 'S')
                        {
                            met += 'S';
                            i += 1;
                        }
                        else if (CL == 'H')
                        {
                            met += 'X'; //"SH" -> X French 'CH'
                            i += 1;
                        }
                        else if (IsVowel(prev) && IsVowel(CL))
                        {
                            // A single S between vowels sounds as Z, as in "ROSA".
                            met += 'Z';
                        }
                        else if (CL == 'C')
                        {
                            // The letter after C decides: SCE and SCI give S, SCA, SCO and SCU
                            // give SK, SCH gives X, all skipping C and that third letter; any
                            // other third letter gives S and skips only the C.
                            switch ((i + 2) < str.Length ? str[i + 2] : '\0')
                            {
                                case 'E':
                                case 'I':
                                    met += 'S';
                                    i += 2;
                                    break;
                                case 'A':
                                case 'O':
                                case 'U':
                                    met += "SK";
                                    i += 2;
                                    break;
                                case 'H':
                                    met += 'X'; //"SCH" -> X
                                    i += 2;
                                    break;
                                default:
                                    met += 'S';
                                    i += 1;
                                    break;
                            }
                        }
                        else
                            met += 'S';
                        break;
                    case 'X':
                        // CP is the letter two back, used to spot a word-initial "EX" and to tell
                        // vowel pairs before X apart.
                        char CP = (i - 2) < 0 ? '\0' : str[i - 2];
                        CL = (i + 1) < str.Length ? str[i + 1] : '\0';

                        // X at the end of a word is kept as X.
                        if (IsWordEdge(CL))
                        {
                            met += 'X';
                        }
                        else if (prev == 'E')
                        {
                            if (IsVowel(CL))
                            {
                                if (IsWordEdge(CP))
                                {
                                    // A word starting with "EX" and a vowel, as in "EXAME", gives
                                    // Z because CP is then '\0'.
                                    met += 'Z';
                                }
                                else if (CL == 'E' || CL == 'I')
                                {
                                    // Inside a word EXE and EXI give X, while any other EX plus
                                    // vowel gives KS; both skip the vowel.
                                    met += 'X';
                                    i += 1;
                                }
                                else
                                {
                                    met += "KS";
                                    i += 1;
                                }
                            }
                            else if (CL == 'C')
                            {
                                //XC
                                met += "S";
                                // EXC gives S and skips the C.
                                i += 1;
                            }
                            else if (CL == 'P' || CL == 'T')
                            {
                                //XP | XT
                                met += "S";
                            }
                            else
                            {
                                // EX followed by a consonant other than C, P or T gives KS.
                                met += "KS";
                            }
                        }
                        else
                        {
                            if (IsVowel(prev))
                            {
                                // After a vowel, the letter before that vowel decides: "CAIXA" has
                                // A two back and gives X, while "TAXI" has T two back and gives
                                // KS.
                                switch (CP)
                                {
                                    case 'A':
                                    case 'C':
                                    case 'E':
                                    case 'G':
                                    case 'I':
                                    case 'K':
                                    case 'L':
                                    case 'O':
                                    case 'R':
                                    case 'U':
                                    case 'X':
                                        met += 'X';
                                        break;

                                    default:
                                        met += "KS";
                                        break;
                                }
                            }
                            else
                                met += 'X';
                        }
                        break;

                    case 'C':
                        CL = i + 1 < str.Length ? str[i + 1] : '\0';
                        switch (CL)
                        {
                            // C before K or Q is silent; the K or Q that follows supplies the
                            // sound.
                            case 'K':
                                break;
                            case 'Q':
                                break;
                            case 'E':
                            case 'I':
                                met += 'S';
                                break;
                            case 'H':
                                char CN = (i + 2) < str.Length ? str[i + 2] : '\0';
                                // CH is X, except CHR which is K; the H is skipped.
                                met += (CN == 'R') ? 'K' : 'X';
                                i += 1;
                                break;
                            default:
                                // Any other C, including one at the end of the text, is hard and
                                // coded K.
                                met += 'K';
                                break;
                        }
                        break;
                    case 'H':
                        // H is silent unless it starts a word and is followed by a vowel; then
                        // that vowel is emitted in its place and skipped, so "HORA" and "ORA" both
                        // give "OR".
                        if (IsWordEdge(prev))
                        {
                            CL = i + 1 < str.Length ? str[i + 1] : '\0';

                            if (IsVowel(CL))
                            {
                                met += CL;
                                i += 1;
                            }
                        }
                        break;
                    case 'Q':
                        // Q is coded K; a U after it is not at a word start and adds nothing.
                        met += 'K';
                        break;
                    case 'W':
                        CL = i + 1 < str.Length ? str[i + 1] : '\0';
                        // W before a vowel sounds as V; otherwise it is silent.
                        if (IsVowel(CL))
                        {
                            met += 'V';
                        }
                        break;
                    case 'Ç':
                        met += 'S';
                        break;
                    // Any other character emits nothing but still becomes prev.
                    default:
                        break;
                }

                // prev records the letter at the loop's index before any skip, so after a pair
                // such as "PH" it holds P, not H.
                prev = C;
            }

            return met;
        }

        /// <summary>
        /// Only the five plain capitals count; accents were removed earlier and Y already became I.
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
                    return true;
            }
            return false;
        }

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
        /// '\0' also stands for positions outside the text, so both ends of the text count as word
        /// edges alongside space, tab and newline.
        /// </summary>
        private static bool IsWordEdge(char char1)
        {
            switch (char1)
            {
                case '\0':
                case '\n':
                case ' ':
                case '\t':
                    return true;
            }
            return false;
        }
    }
}
