/*
 * Stock levels spaced by tens: Indisponivel 0, EstoqueBaixo 10, Normal 20 and EstoqueAlto 30. The
 * values rise with the amount of stock, and a field left unset reads as Indisponivel.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    public enum StatusEstoque
    {
        [Description("Normal")]
        [EnumMember(Value = "main.statusEstoque.normal")]
        Normal = 20,

        [Description("Estoque Baixo")]
        [EnumMember(Value = "main.statusEstoque.estoqueBaixo")]
        EstoqueBaixo = 10,

        [Description("Estoque Alto")]
        [EnumMember(Value = "main.statusEstoque.estoqueAlto")]
        EstoqueAlto = 30,

        [Description("Indisponível")]
        [EnumMember(Value = "main.statusEstoque.indisponivel")]
        Indisponivel = 0
    }
}
