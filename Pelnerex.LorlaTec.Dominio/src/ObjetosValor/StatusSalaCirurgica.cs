/*
 * Marks a surgical room Ativo at 0, the default value, or Inativo at 1, each with a Portuguese
 * label and an EnumMember key.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    public enum StatusSalaCirurgica
    {
        [System.ComponentModel.Description("Ativo")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusSalaCirurgica.ativo")]
        Ativo = 0,

        [System.ComponentModel.Description("Inativo")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusSalaCirurgica.inativo")]
        Inativo = 1
    }
}
