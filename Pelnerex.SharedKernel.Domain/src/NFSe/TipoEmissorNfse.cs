using System.ComponentModel;

namespace Pelnerex.SharedKernel.Domain.NFSe
{
    /// <summary>
    /// Web service layout of the city that issues the invoices.
    /// </summary>
    public enum TipoEmissorNfse
    {
        [Description("SIGISS V200")]
        SigissV200 = 1,

        [Description("SIAP V202")]
        SiapV202 = 2,

        [Description("RLZ V100")]
        RlzV100 = 3,

        [Description("GINFES V301")]
        GinfesV301 = 4,

        [Description("SIMPLISS V125")]
        SimplissV125 = 5,
    }
}
