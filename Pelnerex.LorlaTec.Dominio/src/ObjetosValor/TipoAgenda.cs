/*
 * Classifies agenda entries with Portuguese labels and EnumMember keys; no member is 0, so
 * default(TipoAgenda) is an unnamed value.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    public enum TipoAgenda
    {
        [System.ComponentModel.Description("Consulta")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAgenda.consulta")]
        Consulta = 1,

        [System.ComponentModel.Description("Retorno")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAgenda.retorno")]
        Retorno = 2,

        [System.ComponentModel.Description("Compromisso")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAgenda.compromisso")]
        Compromisso = 3,

        [System.ComponentModel.Description("Outros")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAgenda.outros")]
        Outros = 9,

        /// <summary>
        /// Exame = 4 is declared after Outros = 9, but Enum.GetValues orders by number and returns
        /// it between Compromisso and Outros; 5 to 8 are unused.
        /// </summary>
        [System.ComponentModel.Description("Exame")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAgenda.exame")]
        Exame = 4,
    }
}
