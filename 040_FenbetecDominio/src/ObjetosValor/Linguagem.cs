namespace Fenbetec.Dominio.ObjetosValor
{
    public enum Linguagem
    {
        PtBr,
        EnUs,
        EsAl
    }

    public static class LinguagemHelper
    {
        /// <summary>
        /// Matching is exact and case-sensitive. Unknown or null input falls back to PtBr.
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
