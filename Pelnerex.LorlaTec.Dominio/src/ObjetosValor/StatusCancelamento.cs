/*
 * Cancellation outcomes with explicit values 1 to 4 in declaration order, Cancelado 1 through
 * EmAnalise 4. No member is 0, so an unset field matches none of them.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    public enum StatusCancelamento
    {
        [Description("Cancelado")]
        [EnumMember(Value = "main.statusCancelamento.cancelado")]
        Cancelado = 1,

        [Description("Não Cancelado")]
        [EnumMember(Value = "main.statusCancelamento.naoCancelado")]
        NaoCancelado = 2,

        [Description("Guia Inexistente")]
        [EnumMember(Value = "main.statusCancelamento.guiaInexistente")]
        GuiaInexistente = 3,

        [Description("Em Análise")]
        [EnumMember(Value = "main.statusCancelamento.emAnalise")]
        EmAnalise = 4
    }
}
