/*
 * Lists the supported interface languages, each tagged with a menu text key for serialization, and
 * parses a language from its member name.
 */
using System.Runtime.Serialization;

namespace Fenbetec.Dominio.ObjetosValor
{
    public enum Linguagem
    {
        [EnumMember(Value = "menu.linguagem.ptbr")]
        PtBr = 0,
        [EnumMember(Value = "menu.linguagem.enus")]
        EnUs = 1,
        [EnumMember(Value = "menu.linguagem.esal")]
        EsAl = 2
    }

    public static class LinguagemHelper
    {
        /// <summary>
        /// Matching is exact and case-sensitive on the member names; null or any other text, such
        /// as "enus", falls back to PtBr.
        /// </summary>
        public static Linguagem RetornaLinguagem(string valor)
        {
            switch (valor)
            {
                case "PtBr":
                    return Linguagem.PtBr;
                case "EnUs":
                    return Linguagem.EnUs;
                case "EsAl":
                    return Linguagem.EsAl;
                default:
                    return Linguagem.PtBr;
            }
        }
    }
}
