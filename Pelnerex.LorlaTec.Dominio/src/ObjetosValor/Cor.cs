/*
 * Lists the colour categories an individual can be recorded with as int values 1 to 4, each with a
 * Portuguese label and a main.cor key. No member has 0, so default(Cor) names none of them.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    /// <summary>
    /// Descrição: Enum referente a cor do indivíduo
    /// </summary>
    public enum Cor
    {
        [Description("Amarela")]
        [EnumMemberAttribute(Value = "main.cor.amarela")]
        Amarela = 1,
        [Description("Branca")]
        [EnumMemberAttribute(Value = "main.cor.branca")]
        Branca = 2,
        [Description("Negra")]
        [EnumMemberAttribute(Value = "main.cor.negra")]
        Negra = 3,
        [Description("Parda")]
        [EnumMemberAttribute(Value = "main.cor.parda")]
        Parda = 4
    }
}
