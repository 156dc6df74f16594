/*
 * Lists TISS versions, each with its dotted version text in Description and a translation key in
 * EnumMember.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects
{
    /// <summary>
    /// Each value is the version's digits read as one number (3.04.01 becomes 30401), so numeric
    /// order matches version order.
    /// </summary>
    public enum VersaoTiss
    {
        [Description("3.03.03")]
        [EnumMember(Value = "entities.versaoTiss.v30303")]
        V30303 = 30303,

        [Description("3.04.01")]
        [EnumMember(Value = "entities.versaoTiss.v30401")]
        V30401 = 30401,

        [Description("3.05.00")]
        [EnumMember(Value = "entities.versaoTiss.v30500")]
        V30500 = 30500
    }
}
