/*
 * Lists the 4rIss versions. The value 202 is the Description "2.02" with the dot removed.
 */
using System.ComponentModel;

namespace Pelnerex.NFSe.Dominio.ObjetosValor
{
    public enum Versao4rIss
    {
        [Description("2.02")]
        V202 = 202
    }
}
