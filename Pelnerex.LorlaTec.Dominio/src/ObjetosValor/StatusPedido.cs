/*
 * Tracks an order through three numbered states, each with a Portuguese label and an EnumMember
 * key.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    public enum StatusPedido
    {
        [System.ComponentModel.Description("Aguardando Entrega")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusPedido.aguardandoEntrega")]
        AguardandoEntrega = 10,

        [System.ComponentModel.Description("Entregue")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusPedido.entregue")]
        Entregue = 20,

        /// <summary>
        /// AguardandoSolicitacao is 0 and so the default value; though declared last, it comes
        /// first in Enum.GetValues, ahead of 10 and 20.
        /// </summary>
        [System.ComponentModel.Description("Aguardando Solicitação")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusPedido.aguardandoSolicitacao")]
        AguardandoSolicitacao = 0
    }
}
