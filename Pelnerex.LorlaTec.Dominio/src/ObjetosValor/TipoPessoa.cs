using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    /// <summary>
    /// Enumeração que identifica o tipo de pessoa fornecedor e/ou cliente
    /// </summary>
    public enum TipoPessoa
    {
        /// <summary>
        /// Cliente
        /// </summary>
        [EnumMember(Value = "main.tipoPessoa.cliente")]
        [Description("Cliente")]
        Cliente = 0,

        /// <summary>
        /// Fornecedor
        /// </summary>
        [EnumMember(Value = "main.tipoPessoa.fornecedor")]
        [Description("Fornecedor")]
        Fornecedor = 1
    }
}
