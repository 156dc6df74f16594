/*
 * Lists admission kinds numbered 1 through 5, each with Portuguese display text in Description and
 * a dotted key in EnumMember, which serializers that honour it write instead of the member name.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects
{
    /// <summary>
    /// No member is 0, so an unset field of this type holds a value outside the list.
    /// </summary>
    public enum TipoInternacao
    {
        [Description("Clínica")]
        [EnumMember(Value = "entities.tipoInternacao.clinica")]
        Clinica = 1,

        
        [Description("Cirúrgica")]
        [EnumMember(Value = "entities.tipoInternacao.cirurgica")]
        Cirurgica = 2,

        
        [Description("Obstétrica")]
        [EnumMember(Value = "entities.tipoInternacao.obstetrica")]
        Obstetrica = 3,

        
        [Description("Pediátrica")]
        [EnumMember(Value = "entities.tipoInternacao.pediatrica")]
        Pediatrica = 4,

        
        [Description("Psiquiátrica")]
        [EnumMember(Value = "entities.tipoInternacao.psiquiatrica")]
        Psiquiatrica = 5,
    }
}
