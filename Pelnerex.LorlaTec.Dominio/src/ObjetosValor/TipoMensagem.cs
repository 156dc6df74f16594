using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    /// <summary>
    /// Tipos de mensagem
    /// </summary>
    public enum TipoMensagem
    {
        /// <summary>
        /// Atualização
        /// </summary>
        [EnumMember(Value = "main.tipoMensagem.atualizacao")]
        [Description("Atualização")]
        Atualizacao = 1,

        /// <summary>
        /// Informativo
        /// </summary>
        [EnumMember(Value = "main.tipoMensagem.informativo")]
        [Description("Informativo")]
        Informativo = 2
    }
}
