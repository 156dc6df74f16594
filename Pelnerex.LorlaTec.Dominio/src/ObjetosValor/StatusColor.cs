/*
 * Status colours with explicit values 0 to 5 in declaration order. Nenhum is 0 and so is also the
 * default.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    public enum StatusColor
    {
        [Description("Nenhum")]
        [EnumMember(Value = "main.statusColor.nenhum")]
        Nenhum = 0,

        /// <summary>
        /// Verde through Vermelho run 1 to 5, and their names, display text and keys are Portuguese
        /// colour names. No colour value is attached to the members here.
        /// </summary>
        [Description("Verde")]
        [EnumMember(Value = "main.statusColor.verde")]
        Verde = 1,

        [Description("Laranja")]
        [EnumMember(Value = "main.statusColor.laranja")]
        Laranja = 2,

        [Description("Amarelo")]
        [EnumMember(Value = "main.statusColor.amarelo")]
        Amarelo = 3,

        [Description("Azul")]
        [EnumMember(Value = "main.statusColor.azul")]
        Azul = 4,

        [Description("Vermelho")]
        [EnumMember(Value = "main.statusColor.vermelho")]
        Vermelho = 5
    }
}
