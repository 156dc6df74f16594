/*
 * Two billing kinds, each with display text and a dotted serialization key; Recebimento, as 0, is
 * the default value of an unset field.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects
{
    public enum TipoFaturamento
    {
        [Description("Recebimento")]
        [EnumMember(Value = "entities.tipoFaturamento.recebimento")]
        Recebimento = 0,

        [Description("Repasse")]
        [EnumMember(Value = "entities.tipoFaturamento.repasse")]
        Repasse = 1,
    }
}
