using System.ComponentModel;

namespace Pelnerex.Ans.Tiss.Dominio.ObjetosValor
{
    /// <summary>
    /// Indicador de débito ou crédito do demonstrativo (dm_debitoCreditoIndicador do TISS).
    /// </summary>
    public enum IndicadorDebitoCredito
    {
        [Description("Débito")]
        Debito = 1,

        [Description("Crédito")]
        Credito = 2
    }
}
