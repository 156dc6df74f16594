/*
 * Admission regimes starting at 1: Hospitalar is 1, and HospitalDia and Domiciliar follow
 * implicitly as 2 and 3, so the default 0 matches no member.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    public enum RegimeInternacao
    {
        [Description("Hospitalar")]
        [EnumMember(Value = "main.regimeInternacao.hospitalar")]
        Hospitalar = 1,

        [Description("Hospital-Dia")]
        [EnumMember(Value = "main.regimeInternacao.hospitalDia")]
        HospitalDia,

        [Description("Domiciliar")]
        [EnumMember(Value = "main.regimeInternacao.domiciliar")]
        Domiciliar
    }
}
