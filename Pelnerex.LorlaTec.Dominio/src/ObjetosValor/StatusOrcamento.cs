/*
 * Gives a budget two states, Aberto at 0, which is also the default value, and Concluido at 5,
 * each with a label and an EnumMember key.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    public enum StatusOrcamento
    {
        [System.ComponentModel.Description("Aberto")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusOrcamento.aberto")]
        Aberto = 0,

        [System.ComponentModel.Description("Concluído")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusOrcamento.concluido")]
        Concluido = 5
    }
}
