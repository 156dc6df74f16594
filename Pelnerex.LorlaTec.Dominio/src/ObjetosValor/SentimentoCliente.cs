/*
 * Client moods numbered from 1. Calmo is set to 1 and the rest follow by position, Desconfiado 2,
 * Nervoso 3 and Satisfeito 4, leaving 0 without a member.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    using System.ComponentModel;
    using System.Runtime.Serialization;
    public enum SentimentoCliente
    {
        [Description("Calmo")]
        [EnumMember(Value = "main.sentimentoCliente.calmo")]
        Calmo = 1,

        [Description("Desconfiado")]
        [EnumMember(Value = "main.sentimentoCliente.desconfiado")]
        Desconfiado,

        [Description("Nervoso")]
        [EnumMember(Value = "main.sentimentoCliente.nervoso")]
        Nervoso,

        [Description("Satisfeito")]
        [EnumMember(Value = "main.sentimentoCliente.satisfeito")]
        Satisfeito
    }
}
