using System.ComponentModel;

namespace Pelnerex.Ans.Tiss.Dominio.ObjetosValor
{
    /// <summary>
    /// Forma de pagamento do demonstrativo (dm_formaPagamento do TISS).
    /// </summary>
    public enum FormaPagamento
    {
        [Description("Depósito/transferência bancária")]
        DepositoTransferenciaBancaria = 1,

        [Description("Carteira")]
        Carteira = 2,

        [Description("Boleto bancário/DDA")]
        BoletoBancarioDda = 3,

        [Description("Dinheiro/cheque")]
        DinheiroCheque = 4
    }
}
