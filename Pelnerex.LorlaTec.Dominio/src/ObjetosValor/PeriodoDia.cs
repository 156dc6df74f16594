/*
 * Parts of the day numbered by position, Manha 0, Tarde 1 and Noite 2, so Manha is also the
 * default value.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    public enum PeriodoDia
    {
        [Description("Manhã")]
        [EnumMember(Value = "main.periodoDia.manha")]
        Manha,

        [Description("Tarde")]
        [EnumMember(Value = "main.periodoDia.tarde")]
        Tarde,

        [Description("Noite")]
        [EnumMember(Value = "main.periodoDia.noite")]
        Noite
    }
}
