using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    /// <summary>
    /// Enumeração dos tipos de movimentação a pagar e receber
    /// </summary>
    public enum TipoMovimentacaoFinanceira
    {
        /// <summary>
        /// A pagar
        /// </summary>
        [EnumMember(Value = "main.tipoMovimentacaoFinanceira.pagar")]
        [Description("Pagar")]
        Pagar = 0,

        /// <summary>
        /// A receber
        /// </summary>
        [EnumMember(Value = "main.tipoMovimentacaoFinanceira.receber")]
        [Description("Receber")]
        Receber = 1
    }
}
