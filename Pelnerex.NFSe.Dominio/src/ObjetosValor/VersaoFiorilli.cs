/*
 * Lists the Fiorilli versions. The numeric value 201 matches the label "2.01" without its dot.
 */
using System.ComponentModel;

namespace Pelnerex.NFSe.Dominio.ObjetosValor
{
    public enum VersaoFiorilli
    {
        [Description("2.01")]
        V201 = 201
    }
}
