using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    /// <summary>
    /// Enumeração dos tipos de internação
    /// </summary>
    public enum TipoInternacao
    {
        /// <summary>
        /// Clínica
        /// </summary>
        [EnumMember(Value = "main.tipoInternacao.clinica")]
        [Description("Clínica")]
        Clinica = 1,

        /// <summary>
        /// Cirúrgica
        /// </summary>
        [EnumMember(Value = "main.tipoInternacao.cirurgica")]
        [Description("Cirúrgica")]
        Cirurgica = 2,

        /// <summary>
        /// Obstétrica
        /// </summary>
        [EnumMember(Value = "main.tipoInternacao.obstetrica")]
        [Description("Obstétrica")]
        Obstetrica = 3,

        /// <summary>
        /// Pediátrica
        /// </summary>
        [EnumMember(Value = "main.tipoInternacao.pediatrica")]
        [Description("Pediátrica")]
        Pediatrica = 4,

        /// <summary>
        /// Psiquiátrica
        /// </summary>
        [EnumMember(Value = "main.tipoInternacao.psiquiatrica")]
        [Description("Psiquiátrica")]
        Psiquiatrica = 5
    }
}
