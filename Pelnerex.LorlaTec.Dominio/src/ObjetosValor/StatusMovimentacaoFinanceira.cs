/*
 * Holds the states of a financial movement at 0, 10 and 15, each with a Portuguese label and an
 * EnumMember key; Aberto is 0, so default(StatusMovimentacaoFinanceira) is Aberto.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    public enum StatusMovimentacaoFinanceira
    {
        [System.ComponentModel.Description("Aberto")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusMovimentacaoFinanceira.aberto")]
        Aberto = 0,

        [System.ComponentModel.Description("Pago")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusMovimentacaoFinanceira.pago")]
        Pago = 10,

        [System.ComponentModel.Description("Cancelado")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusMovimentacaoFinanceira.cancelado")]
        Cancelado = 15
    }
}
