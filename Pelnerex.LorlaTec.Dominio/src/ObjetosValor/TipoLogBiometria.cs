using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    /// <summary>
    /// Tipos de log da biometria
    /// </summary>
    public enum TipoLogBiometria
    {
        /// <summary>
        /// Reconhecimento
        /// </summary>
        [EnumMember(Value = "main.tipoLogBiometria.reconhecimento")]
        [Description("Reconhecimento")]
        Reconhecimento = 0,

        /// <summary>
        /// Justificativa
        /// </summary>
        [EnumMember(Value = "main.tipoLogBiometria.justificativa")]
        [Description("Justificativa")]
        Justificativa = 1
    }
}
