/*
 * Two values, Masculino 1 and Feminino 2 by position after it, so an unassigned field holds 0,
 * which names neither.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    using System.ComponentModel;
    using System.Runtime.Serialization;
    public enum Sexo
    {
        [Description("Masculino")]
        [EnumMember(Value = "main.sexo.masculino")]
        Masculino = 1,

        [Description("Feminino")]
        [EnumMember(Value = "main.sexo.feminino")]
        Feminino
    }
}
