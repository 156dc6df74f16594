/*
 * Lists consultation kinds numbered 1 to 4 in declaration order, with Portuguese labels and
 * EnumMember keys. No member is 0, so an unassigned TipoConsulta field holds a value outside the
 * named set, for which Enum.IsDefined returns false.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    public enum TipoConsulta
    {
        [System.ComponentModel.Description("Primeira Consulta")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoConsulta.primeiraConsulta")]
        PrimeiraConsulta = 1,

        [System.ComponentModel.Description("Retorno")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoConsulta.retorno")]
        Retorno = 2,

        [System.ComponentModel.Description("Pré-natal")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoConsulta.preNatal")]
        PreNatal = 3,

        [System.ComponentModel.Description("Por encaminhamento")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoConsulta.porEncaminhamento")]
        PorEncaminhamento = 4
    }
}
