/*
 * Surgery sizes numbered by position, so Porte1 is 0 and Porte4 is 3; the number in each name is
 * one more than its stored value.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    public enum PorteCirurgia
    {
        [Description("Porte 1")]
        [EnumMember(Value = "main.porteCirurgia.porte1")]
        Porte1,

        [Description("Porte 2")]
        [EnumMember(Value = "main.porteCirurgia.porte2")]
        Porte2,

        [Description("Porte 3")]
        [EnumMember(Value = "main.porteCirurgia.porte3")]
        Porte3,

        [Description("Porte 4")]
        [EnumMember(Value = "main.porteCirurgia.porte4")]
        Porte4
    }
}
