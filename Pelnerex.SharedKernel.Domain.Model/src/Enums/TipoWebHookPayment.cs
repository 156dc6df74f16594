/*
 * Classifies payment webhook kinds, numbered implicitly from 0; the Description for Cobranca keeps
 * the accented spelling cobrança, unlike its member name.
 */
using System.ComponentModel;

namespace Pelnerex.SharedKernel.Domain.Model.Enums
{
    public enum TipoWebHookPayment
    {
        [Description("cobrança")]
        Cobranca,

        [Description("transferencia")]
        Transferencia,

        [Description("notaFiscal")]
        NotaFiscal,

        [Description("conta")]
        Conta,

        [Description("pagamento")]
        Pagamento
    }
}
