/*
 * Two movement kinds, Pagar as 0 and Receber as 1, each with display text and a serialization key.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects
{
    public enum TipoMovimentacaoFinanceira
    {
        [Description("Pagar")]
        [EnumMember(Value = "entities.tipoMovimentacaoFinanceira.pagar")]
        Pagar = 0,
        /// <summary>
        /// Saida and Pagamento are aliases of 0 without attributes, so reflection on their own
        /// fields finds no Description or EnumMember.
        /// </summary>
        Saida = Pagar,
        Pagamento = Pagar,

        [Description("Receber")]
        [EnumMember(Value = "entities.tipoMovimentacaoFinanceira.receber")]
        Receber = 1,
    }
}
