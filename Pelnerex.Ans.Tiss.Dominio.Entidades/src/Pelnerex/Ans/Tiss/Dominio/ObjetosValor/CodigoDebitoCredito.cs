/*
 * Each member pairs a fixed number from 1 to 9 with a readable label in its Description attribute.
 * Because numbering starts at 1, default(CodigoDebitoCredito), which is 0, matches no member.
 */
using System.ComponentModel;

namespace Pelnerex.Ans.Tiss.Dominio.ObjetosValor
{
    /// <summary>
    /// Tipo do débito ou crédito do demonstrativo (dm_debitoCreditoTipo do TISS).
    /// </summary>
    public enum CodigoDebitoCredito
    {
        [Description("IRRF")]
        Irrf = 1,

        [Description("ISS")]
        Iss = 2,

        [Description("INSS")]
        Inss = 3,

        [Description("PIS")]
        Pis = 4,

        [Description("COFINS")]
        Cofins = 5,

        [Description("CSLL")]
        Csll = 6,

        [Description("Descontos financeiros")]
        DescontosFinanceiros = 7,

        [Description("Ajuste de pagamento anterior")]
        AjustePagamentoAnterior = 8,

        [Description("Determinação judicial")]
        DeterminacaoJudicial = 9
    }
}
