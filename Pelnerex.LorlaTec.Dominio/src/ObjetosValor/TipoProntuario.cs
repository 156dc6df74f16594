using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    /// <summary>
    /// Enumeração dos tipos de prontuário padrão
    /// </summary>
    public enum TipoProntuario
    {
        /// <summary>
        /// Atestado de Saúde Ocupacional
        /// </summary>
        [EnumMember(Value = "main.tipoProntuario.atestadoSaudeOcupacional")]
        [Description("Atestado de Saúde Ocupacional")]
        AtestadoSaudeOcupacional = 1,

        /// <summary>
        /// Pré - Consulta
        /// </summary>
        [EnumMember(Value = "main.tipoProntuario.preConsulta")]
        [Description("Pré - Consulta")]
        PreConsulta = 2,

        /// <summary>
        /// Ficha Médica
        /// </summary>
        [EnumMember(Value = "main.tipoProntuario.fichaMedica")]
        [Description("Ficha Médica")]
        FichaMedica = 3,

        /// <summary>
        /// Anexos
        /// </summary>
        [EnumMember(Value = "main.tipoProntuario.anexo")]
        [Description("Anexos")]
        Anexo = 4
    }
}
