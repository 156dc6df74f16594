using System.ComponentModel;

namespace Pelnerex.ExternalTools.Domain.Model.Enums
{
    /// <summary>
    /// Informa os gateways de pagamento
    /// </summary>
    public enum PaymentGateway
    {
        /// <summary>
        /// Gateway Juno
        /// </summary>
        [Description("entities.paymentGateway.juno")]
        Juno = 2
    }
}
