/*
 * Lists the Siap versions. The value 202 carries the Description "2.02" without the dot.
 */
using System.ComponentModel;

namespace Pelnerex.NFSe.Dominio.ObjetosValor
{
    public enum VersaoSiap
    {
        [Description("2.02")]
        V202 = 202
    }
}
