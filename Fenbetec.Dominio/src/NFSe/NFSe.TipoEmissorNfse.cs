/*
 * Issuer layouts for service invoices. Description gives a display label, and EnumMember sets the
 * text that data-contract serialization writes for each value. Numbering starts at 1, so
 * default(TipoEmissorNfse) is 0 and matches no member.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Fenbetec.Dominio.NFSe
{
    public enum TipoEmissorNfse
    {
        [Description("SIGISS V200")]
        [EnumMember(Value = "main.tipoEmissorNfse.sigissV200")]
        SigissV200 = 1,

        [Description("SIAP V202")]
        [EnumMember(Value = "main.tipoEmissorNfse.siapV202")]
        SiapV202 = 2,

        [Description("RLZ V100")]
        [EnumMember(Value = "main.tipoEmissorNfse.rlzV100")]
        RlzV100 = 3,

        [Description("GINFES V301")]
        [EnumMember(Value = "main.tipoEmissorNfse.ginfesV301")]
        GinfesV301 = 4,

        [Description("SIMPLISS V125")]
        [EnumMember(Value = "main.tipoEmissorNfse.simplissV125")]
        SimplissV125 = 5,
    }
}
