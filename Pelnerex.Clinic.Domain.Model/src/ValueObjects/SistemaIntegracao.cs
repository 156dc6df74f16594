/*
 * Chooses which integration system applies; Nenhum is 0 and therefore the default, and each member
 * has Description text and a dotted EnumMember key.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects
{
    public enum SistemaIntegracao
    {
        [Description("Nenhum")]
        [EnumMember(Value = "entities.sistemaIntegracao.nenhum")]
        Nenhum = 0,

        [Description("Dratarel")]
        [EnumMember(Value = "entities.sistemaIntegracao.dratarel")]
        Dratarel = 1
    }
}
