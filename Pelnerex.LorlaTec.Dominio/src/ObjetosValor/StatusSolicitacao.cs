/*
 * Defines request statuses with Portuguese labels and EnumMember keys, each key ending in the
 * member name with its first letter lowercased. Values 1 to 7 carry the same numbers and labels as
 * StatusIntegracao, so casts between the two types keep the meaning in that range.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    public enum StatusSolicitacao
    {
        [System.ComponentModel.Description("Autorizado")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusSolicitacao.autorizado")]
        Autorizado = 1,

        [System.ComponentModel.Description("Em análise")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusSolicitacao.emAnalise")]
        EmAnalise = 2,

        [System.ComponentModel.Description("Negado")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusSolicitacao.negado")]
        Negado = 3,

        [System.ComponentModel.Description("Aguardando justificativa técnica do solicitante")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusSolicitacao.aguardandoJustificativa")]
        AguardandoJustificativa = 4,

        [System.ComponentModel.Description("Aguardando documentação do prestador")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusSolicitacao.aguardandoDocumentacao")]
        AguardandoDocumentacao = 5,

        [System.ComponentModel.Description("Solicitação cancelada")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusSolicitacao.solicitacaoCancelada")]
        SolicitacaoCancelada = 6,

        [System.ComponentModel.Description("Autorizado parcialmente")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusSolicitacao.autorizadoParcialmente")]
        AutorizadoParcialmente = 7,

        /// <summary>
        /// Erro = 8 has no counterpart in StatusIntegracao, so casting it there gives an unnamed
        /// value.
        /// </summary>
        [System.ComponentModel.Description("Erro")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusSolicitacao.erro")]
        Erro = 8,

        /// <summary>
        /// Nenhum is 0, which makes it the default value of the type and the first entry
        /// Enum.GetValues returns, although it is declared last.
        /// </summary>
        [System.ComponentModel.Description("")]
        [System.Runtime.Serialization.EnumMember(Value = "")]
        Nenhum = 0
    }
}
