using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    /// <summary>
    /// Tipos de movimentação
    /// </summary>
    public enum TipoMovimentacao
    {
        /// <summary>
        /// Entrada
        /// </summary>
        [EnumMember(Value = "main.tipoMovimentacao.entrada")]
        [Description("Entrada")]
        Entrada = 1,

        /// <summary>
        /// Saída
        /// </summary>
        [EnumMember(Value = "main.tipoMovimentacao.saida")]
        [Description("Saída")]
        Saida = 2
    }
}
