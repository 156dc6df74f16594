/*
 * Names hospitalization regimes numbered 1 to 3, each with Portuguese Description text and a
 * dotted EnumMember key.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects
{
    public enum RegimeInternacao
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches no member and Enum.IsDefined
        /// returns false for it.
        /// </summary>
        [Description("Hospitalar")]
        [EnumMember(Value = "entities.regimeInternacao.hospitalar")]
        Hospitalar = 1,

        [Description("Hospital-Dia")]
        [EnumMember(Value = "entities.regimeInternacao.hospitalDia")]

        HospitalDia = 2,

        [Description("Domiciliar")]
        [EnumMember(Value = "entities.regimeInternacao.domiciliar")]
        Domiciliar = 3,
    }
}
