/*
 * Surgery character codes 0 to 3, each with an EnumMember key and a Portuguese Description label.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    /// <summary>
    /// Starts at 0, so an unset field defaults to Ambulatorial rather than to an unnamed value.
    /// </summary>
    public enum CaraterCirurgia
    {
        [EnumMember(Value = "main.caraterCirurgia.ambulatorial")]
        [Description("Ambulatorial")]
        Ambulatorial = 0,
        [EnumMember(Value = "main.caraterCirurgia.internado")]
        [Description("Internado")]
        Internado = 1,
        [EnumMember(Value = "main.caraterCirurgia.eletiva")]
        [Description("Eletiva")]
        Eletiva = 2,
        [EnumMember(Value = "main.caraterCirurgia.urgencia")]
        [Description("Urgência")]
        Urgencia = 3,
    }
}
