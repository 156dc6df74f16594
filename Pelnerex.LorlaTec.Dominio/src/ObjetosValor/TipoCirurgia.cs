/*
 * Classifies a surgery from Limpa to Infectada at 0 to 3 with Portuguese labels and EnumMember
 * keys; Limpa is 0 and so the default value.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    public enum TipoCirurgia
    {
        [System.ComponentModel.Description("Limpa")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoCirurgia.limpa")]
        Limpa = 0,

        [System.ComponentModel.Description("Contaminada")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoCirurgia.contaminada")]
        Contaminada = 1,

        /// <summary>
        /// The label is shortened to Potenc. Contaminada, while the member name and key spell
        /// potencialmenteContaminada out in full.
        /// </summary>
        [System.ComponentModel.Description("Potenc. Contaminada")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoCirurgia.potencialmenteContaminada")]
        PotencialmenteContaminada = 2,

        [System.ComponentModel.Description("Infectada")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoCirurgia.infectada")]
        Infectada = 3
    }
}
