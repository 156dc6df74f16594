/*
 * Each PTU version's value is its Description text times a thousand, so 9.1 is 9100 and 6.0 is
 * 6000.
 */
using System.ComponentModel;

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.ObjetosValor
{
    public enum VersaoPtu
    {
        [Description("6.0")]
        V6000 = 6000,

        [Description("7.0")]
        V7000 = 7000,

        [Description("8.0")]
        V8000 = 8000,

        [Description("9.0")]
        V9000 = 9000,

        [Description("9.1")]
        V9100 = 9100,

        [Description("9.2")]
        V9200 = 9200
    }
}
