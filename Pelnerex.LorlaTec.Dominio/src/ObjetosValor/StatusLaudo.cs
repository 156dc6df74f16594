/*
 * Lists report statuses with Portuguese labels and EnumMember keys; Cadastrado is 1, the rest grow
 * by five from Digitado at 10 to Entregue at 20, and Cancelado is 0, so default(StatusLaudo) is
 * Cancelado.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    public enum StatusLaudo
    {
        [System.ComponentModel.Description("Cadastrado")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusLaudo.cadastrado")]
        Cadastrado = 1,

        [System.ComponentModel.Description("Laudado")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusLaudo.laudado")]
        Laudado = 15,

        [System.ComponentModel.Description("Entregue")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusLaudo.entregue")]
        Entregue = 20,

        /// <summary>
        /// Declared after Entregue, yet Enum.GetValues follows the numbers 0, 1, 10, 15, 20 and
        /// returns Cancelado, Cadastrado, Digitado, Laudado, Entregue.
        /// </summary>
        [System.ComponentModel.Description("Digitado")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusLaudo.digitado")]
        Digitado = 10,

        [System.ComponentModel.Description("Cancelado")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusLaudo.cancelado")]
        Cancelado = 0,
    }
}
