/*
 * Priority levels from 1 upward. Alta has no explicit value and takes 3, one past Normal, so
 * values rise from Baixa to Alta and 0 names no level.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    public enum PrioridadeAtendimento
    {
        [Description("Baixa")]
        [EnumMember(Value = "main.prioridadeAtendimento.baixa")]
        Baixa = 1,

        [Description("Normal")]
        [EnumMember(Value = "main.prioridadeAtendimento.normal")]
        Normal = 2,

        [Description("Alta")]
        [EnumMember(Value = "main.prioridadeAtendimento.alta")]
        Alta
    }
}
