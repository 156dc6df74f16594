/*
 * Distinguishes a Consulta at 1 from an Atendimento at 0; Atendimento, though declared second, is
 * the default value and comes first in Enum.GetValues.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    public enum TipoAtendimentoConsultaClinica
    {
        [System.ComponentModel.Description("Consulta")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAtendimentoConsultaClinica.consulta")]
        Consulta = 1,

        [System.ComponentModel.Description("Atendimento")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAtendimentoConsultaClinica.atendimento")]
        Atendimento = 0
    }
}
