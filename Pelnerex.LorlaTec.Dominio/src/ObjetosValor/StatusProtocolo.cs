/*
 * Defines protocol states at 10, 20 and 30 with labels and EnumMember keys; no member is 0, so
 * default(StatusProtocolo) is an unnamed value for which Enum.IsDefined returns false.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    public enum StatusProtocolo
    {
        [System.ComponentModel.Description("Pendente")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusProtocolo.pendente")]
        Pendente = 10,

        [System.ComponentModel.Description("Cancelado")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusProtocolo.cancelado")]
        Cancelado = 20,

        [System.ComponentModel.Description("Finalizado")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusProtocolo.finalizado")]
        Finalizado = 30
    }
}
