/*
 * Lists payment methods as an enum whose members each carry two strings: a DescriptionAttribute
 * with Portuguese display text and an EnumMemberAttribute whose Value gives the serialized name to
 * serializers that read that attribute. Values run from 0 through 7 with no gaps.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects
{
    public enum FormaPagamento
    {
        /// <summary>
        /// Dinheiro is 0, so default(FormaPagamento) and any field never assigned read as this
        /// member.
        /// </summary>
        [Description("Dinheiro")]
        [EnumMember(Value = "entities.formaPagamento.dinheiro")]
        Dinheiro = 0,

        [Description("Cartão de Crédito")]
        [EnumMember(Value = "entities.formaPagamento.cartaoCredito")]
        CartaoCredito = 1,

        [Description("Cartão de Débito")]
        [EnumMember(Value = "entities.formaPagamento.cartaoDebito")]
        CartaoDebito = 2,

        [Description("Cheque")]
        [EnumMember(Value = "entities.formaPagamento.cheque")]
        Cheque = 3,

        [Description("Boleto")]
        [EnumMember(Value = "entities.formaPagamento.boleto")]
        Boleto = 4,

        [Description("Convênio")]
        [EnumMember(Value = "entities.formaPagamento.convenio")]
        Convenio = 5,

        [Description("TED")]
        [EnumMember(Value = "entities.formaPagamento.ted")]
        Ted = 6,

        [Description("Depósito")]
        [EnumMember(Value = "entities.formaPagamento.deposito")]
        Deposito = 7
    }
}
