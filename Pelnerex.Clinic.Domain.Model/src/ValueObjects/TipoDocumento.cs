/*
 * Lists document kinds with Portuguese display text in Description and a dotted serialization key
 * in EnumMember; Fatura, as 0, is the default value of any unset field.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects
{
    public enum TipoDocumento
    {
        [Description("Fatura")]
        [EnumMember(Value = "entities.tipoDocumento.fatura")]
        Fatura = 0,

        [Description("Boleto")]
        [EnumMember(Value = "entities.tipoDocumento.boleto")]
        Boleto = 1,

        [Description("Recibo")]
        [EnumMember(Value = "entities.tipoDocumento.recibo")]
        Recibo = 2,
    }
}
