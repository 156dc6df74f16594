/*
 * Gives financial movement states the values 0, 10 and 15, each with Portuguese Description text
 * and a dotted EnumMember key, plus one alias per state.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects
{
    public enum StatusMovimentacaoFinanceira
    {
        [Description("Aberto")]
        [EnumMember(Value = "entities.statusMovimentacaoFinanceira.aberto")]
        Aberto = 0,
        /// <summary>
        /// AberturaMovimentacao, Quitado and Cancelamento share their values and carry no
        /// attributes; converting 10 back to a name may yield either Pago or Quitado, because .NET
        /// does not fix which name wins.
        /// </summary>
        AberturaMovimentacao = Aberto,

        [Description("Pago")]
        [EnumMember(Value = "main.statusMovimentacaoFinanceira.pago")]
        Pago = 10,
        Quitado = Pago,
        
        [Description("Cancelado")]
        [EnumMember(Value = "main.statusMovimentacaoFinanceira.cancelado")]
        Cancelado = 15,
        Cancelamento = Cancelado,
    }
}
