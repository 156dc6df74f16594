using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    /// <summary>
    /// Enumeração dos tipos de guia
    /// </summary>
    public enum TipoGuia
    {
        /// <summary>
        /// Solicitação
        /// </summary>
        [EnumMember(Value = "main.tipoGuia.solicitacao")]
        [Description("Solicitação")]
        Solicitacao = 1,

        /// <summary>
        /// Faturamento
        /// </summary>
        [EnumMember(Value = "main.tipoGuia.faturamento")]
        [Description("Faturamento")]
        Faturamento = 2
    }
}
