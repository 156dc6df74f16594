/*
 * Lists the payment methods as int values 0 to 7 with no gaps, each with a Portuguese label and a
 * main.formaPagamento key. Values are set explicitly, so each method keeps its number if members
 * are reordered.
 */
using System;
using System.ComponentModel;
  using System.Runtime.Serialization;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    /// <summary>
    /// Descrição: Enum referente ao Tipo de Pagamento
    /// </summary>
    public enum FormaPagamento
    {
        /// <summary>
        /// Dinheiro is 0, the value any enum takes by default. A FormaPagamento field that is never
        /// assigned, or a zeroed record, therefore reads as Dinheiro rather than as an undefined
        /// value.
        /// </summary>
        [Description("Dinheiro")]
        [EnumMemberAttribute(Value = "main.formaPagamento.dinheiro")]
        Dinheiro = 0,
        [Description("Cartão de Crédito")]
        [EnumMemberAttribute(Value = "main.formaPagamento.cartaoCredito")]
        CartaoCredito = 1,
        [Description("Cartão de Débito")]
        [EnumMemberAttribute(Value = "main.formaPagamento.cartaoDebito")]
        CartaoDebito = 2,
        [Description("Cheque")]
        [EnumMemberAttribute(Value = "main.formaPagamento.cheque")]
        Cheque = 3,
        [Description("Boleto")]
        [EnumMemberAttribute(Value = "main.formaPagamento.boleto")]
        Boleto = 4,
        [Description("Convênio")]
        [EnumMemberAttribute(Value = "main.formaPagamento.convenio")]
        Convenio = 5,
        [Description("TED")]
        [EnumMemberAttribute(Value = "main.formaPagamento.ted")]
        Ted = 6,
        [Description("Depósito")]
        [EnumMemberAttribute(Value = "main.formaPagamento.deposito")]
        Deposito = 7
    }
}
