/*
 * Comparison kinds for OData filters. ExisteNoArray shares the value 9 with Any, so the two cannot
 * be told apart at run time.
 */
namespace Fenbetec.Auth.Dominio.ObjetosValor
{
    public enum TipoComparacaoOData
    {
        Igual = 0,

        MaiorQue= 1,

        MenorQue = 2,

        MaiorQueOuIgual = 3,

        MenorQueOuIgual = 4,

        Contem = 5,

        ComecaCom = 6,

        TerminaCom = 7,

        Diferente = 8,

        Any = 9,

        Substring = 10,

        ExisteNoArray = Any
    }
}
