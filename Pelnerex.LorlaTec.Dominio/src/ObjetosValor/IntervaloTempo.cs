/*
 * Time intervals whose numeric value is the length in minutes, so casting a member to int gives
 * minutes directly; for example, (int)UmaHora is 60.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    public enum IntervaloTempo
    {
        [Description("15 min.")]
        [EnumMember(Value = "main.intervaloTempo.quinzeMin")]
        QuinzeMin = 15,

        [Description("30 min.")]
        [EnumMember(Value = "main.intervaloTempo.trintaMin")]
        TrintaMin = 30,

        [Description("45 min.")]
        [EnumMember(Value = "main.intervaloTempo.quarentaCincoMin")]
        QuarentaCincoMin = 45,

        [Description("1 hora")]
        [EnumMember(Value = "main.intervaloTempo.umaHora")]
        UmaHora = 60,

        /// <summary>
        /// VinteMin and CinquentaMin are declared after UmaHora, but by value they fall between the
        /// others. The default 0 matches no member.
        /// </summary>
        [Description("20 min.")]
        [EnumMember(Value = "main.intervaloTempo.vinteMin")]
        VinteMin = 20,

        [Description("50 min.")]
        [EnumMember(Value = "main.intervaloTempo.cinquentaMin")]
        CinquentaMin = 50
    }
}
