/*
 * Offers six interval choices with integer values 10, 15, 20, 30, 45 and 60, each with a dotted
 * Description key.
 */
using System.ComponentModel;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects;

public enum IntervaloTempo
{
    /// <summary>
    /// No member is 0, so default(IntervaloTempo) names no member; a cast such as
    /// (IntervaloTempo)25 is undefined as well.
    /// </summary>
    [Description("entities.intervaloTempo.dezMin")]
    DezMin = 10,

    [Description("entities.intervaloTempo.quinzeMin")]
    QuinzeMin = 15,

    [Description("entities.intervaloTempo.vinteMin")]
    VinteMin = 20,

    [Description("entities.intervaloTempo.trintaMin")]
    TrintaMin = 30,

    [Description("entities.intervaloTempo.quarentaCincoMin")]
    QuarentaCincoMin = 45,

    [Description("entities.intervaloTempo.umaHora")]
    UmaHora = 60,
}
