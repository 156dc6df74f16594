/*
 * Lists the Rlz versions. The value 100 is the text "1.00" with its dot dropped.
 */
using System.ComponentModel;

namespace Pelnerex.NFSe.Dominio.ObjetosValor
{
    public enum VersaoRlz
    {
        [Description("1.00")]
        V100 = 100
    }
}
