/*
 * Lists schooling levels with values 0, 5, 10, 20 and 30, each carrying a dotted Description key
 * rather than display text.
 */
using System.ComponentModel;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects;

public enum GrauEscolaridade
{
    [Description("entities.grauEscolaridade.analfabeto")]
    Analfabeto = 0,

    /// <summary>
    /// Numeric order matches declaration order, so EnsinoFundamentalIncompleto (5) &lt;
    /// EnsinoFundamental (10) holds; 15 or 25 cast to this enum match no member.
    /// </summary>
    [Description("entities.grauEscolaridade.ensinoFundamentalIncompleto")]
    EnsinoFundamentalIncompleto = 5,

    [Description("entities.grauEscolaridade.ensinoFundamental")]
    EnsinoFundamental = 10,

    [Description("entities.grauEscolaridade.ensinoMedio")]
    EnsinoMedio = 20,

    [Description("entities.grauEscolaridade.ensinoSuperior")]
    EnsinoSuperior = 30
}
