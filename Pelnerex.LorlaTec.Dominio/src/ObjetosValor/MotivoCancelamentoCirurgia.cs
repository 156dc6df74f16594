/*
 * Reasons a surgery can be cancelled, numbered implicitly by position from MotivoMedico 0 to
 * ExcessoCirurgia 5. Each member carries Description display text and an EnumMember key under
 * main.motivoCancelamentoCirurgia.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    public enum MotivoCancelamentoCirurgia
    {
        /// <summary>
        /// MotivoMedico is 0 and so is also the default value. Inserting or reordering members
        /// renumbers every reason stored after that point.
        /// </summary>
        [Description("Motivo Médico")]
        [EnumMember(Value = "main.motivoCancelamentoCirurgia.motivoMedico")]
        MotivoMedico,

        [Description("Falta de Material")]
        [EnumMember(Value = "main.motivoCancelamentoCirurgia.faltaMaterial")]
        FaltaMaterial,

        [Description("Material Contaminado")]
        [EnumMember(Value = "main.motivoCancelamentoCirurgia.materialContaminado")]
        MaterialContaminado,

        [Description("Ausência do Paciente")]
        [EnumMember(Value = "main.motivoCancelamentoCirurgia.ausenciaPaciente")]
        AusenciaPaciente,

        [Description("Falta de Leito")]
        [EnumMember(Value = "main.motivoCancelamentoCirurgia.faltaLeito")]
        FaltaLeito,

        [Description("Excesso de Cirurgia")]
        [EnumMember(Value = "main.motivoCancelamentoCirurgia.excessoCirurgia")]
        ExcessoCirurgia
    }
}
