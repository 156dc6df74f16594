/*
 * Lists the three ways a beneficiary search can be keyed, pairing each numeric value with a
 * display label and a dotted key string used when the value is serialized.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.Dratarel.Integracao.ObjetosValor
{
    public enum TipoPesquisaBeneficiario
    {
        [Description("Nº Cartão")]
        [EnumMember(Value = "main.pesquisaBeneficiario.numeroCartao")]
        NumeroCartao = 1,
        [Description("CPF")]
        [EnumMember(Value = "main.pesquisaBeneficiario.cpf")]
        Cpf = 2,
        [Description("Nome")]
        [EnumMember(Value = "main.pesquisaBeneficiario.nome")]
        Nome = 3
    }
}
