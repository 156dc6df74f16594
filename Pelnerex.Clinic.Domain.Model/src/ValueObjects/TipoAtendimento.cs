/*
 * Distinguishes two attendance kinds with Portuguese Description text and dotted EnumMember keys;
 * Atendimento, though declared second, is 0 and therefore the default instead of Consulta.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects
{
    public enum TipoAtendimento
    {
        [Description("Consulta")]
        [EnumMember(Value = "entities.tipoAtendimento.consulta")]
        Consulta = 1,

        [Description("Atendimento")]
        [EnumMember(Value = "entities.tipoAtendimento.atendimento")]
        Atendimento = 0,
    }
}
