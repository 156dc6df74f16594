using System.ComponentModel;

namespace Pelnerex.ExternalTools.Domain.Model.Enums
{
    /// <summary>
    /// Informa os eventos da conta digital
    /// </summary>
    public enum EventoContaDigital
    {
        /// <summary>
        /// status da conta digital foi alterado
        /// </summary>
        [Description("entities.eventoContaDigital.digitalAccountStatusChanged")]
        DigitalAccountStatusChanged = 1,

        /// <summary>
        /// uma conta digital foi criada
        /// </summary>
        [Description("entities.eventoContaDigital.digitalAccountCreated")]
        DigitalAccountCreated = 2,

        /// <summary>
        /// o documento da conta digital teve seu status alterado
        /// </summary>
        [Description("entities.eventoContaDigital.documentStatusChanged")]
        DocumentStatusChanged = 3,

        /// <summary>
        /// o status da transferência foi alterado
        /// </summary>
        [Description("entities.eventoContaDigital.transferStatusChanged")]
        TransferStatusChanged = 4,

        /// <summary>
        /// o status da transferência P2P foi alterado
        /// </summary>
        [Description("entities.eventoContaDigital.p2PTransferStatusChanged")]
        P2PTransferStatusChanged = 5,

        /// <summary>
        /// o status da conta digital foi alterado
        /// </summary>
        [Description("entities.eventoContaDigital.chargeStatusChanged")]
        ChargeStatusChanged = 6,

        /// <summary>
        /// notificação do gateway quando o cliente visualizou a fatura
        /// </summary>
        [Description("entities.eventoContaDigital.chargeReadConfirmation")]
        ChargeReadConfirmation = 7,

        /// <summary>
        /// notificação do gateway quando chegou um recebimento pra conta digital
        /// </summary>
        [Description("entities.eventoContaDigital.paymentNotification")]
        PaymentNotification = 8
    }
}
