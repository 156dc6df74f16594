using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    /// <summary>
    /// Enumeração dos tipos de documento vinculados a movimentação financeira.
    /// </summary>
    public enum TipoDocumento
    {
        /// <summary>
        /// Fatura
        /// </summary>
        [EnumMember(Value = "main.tipoDocumento.fatura")]
        [Description("Fatura")]
        Fatura = 0,

        /// <summary>
        /// Boleto
        /// </summary>
        [EnumMember(Value = "main.tipoDocumento.boleto")]
        [Description("Boleto")]
        Boleto = 1,
        /// <summary>
        /// Recibo
        /// </summary>
        [EnumMember(Value = "main.tipoDocumento.recibo")]
        [Description("Recibo")]
        Recibo = 2
    }
}
