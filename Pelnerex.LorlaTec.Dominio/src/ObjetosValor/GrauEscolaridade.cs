/*
 * Ranks schooling levels as int values that rise with each level, from Analfabeto = 0 to
 * EnsinoSuperior = 30, each with a Portuguese label and a main.grauEscolaridade key. Because order
 * follows the numbers, levels can be compared with < and >.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    /// <summary>
    /// Descrição: Enum referente ao Grau de Escolaridade
    /// </summary>
    public enum GrauEscolaridade
    {
        /// <summary>
        /// Analfabeto is 0, so an unassigned field reads as Analfabeto. Numbers in the gaps, such
        /// as 15 between EnsinoFundamental and EnsinoMedio, are undefined.
        /// </summary>
        [Description("Analfabeto")]
        [EnumMemberAttribute(Value = "main.grauEscolaridade.analfabeto")]
        Analfabeto = 0,
        [Description("Ensino Fundamental Incompleto")]
        [EnumMemberAttribute(Value = "main.grauEscolaridade.ensinoFundamentalIncompleto")]
        EnsinoFundamentalIncompleto = 5,
        [Description("Ensino Fundamental")]
        [EnumMemberAttribute(Value = "main.grauEscolaridade.ensinoFundamental")]
        EnsinoFundamental = 10,
        [Description("Ensino Médio")]
        [EnumMemberAttribute(Value = "main.grauEscolaridade.ensinoMedio")]
        EnsinoMedio = 20,
        [Description("Ensino Superior")]
        [EnumMemberAttribute(Value = "main.grauEscolaridade.ensinoSuperior")]
        EnsinoSuperior = 30
    }
}
