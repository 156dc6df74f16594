/*
 * Defines the integration statuses, each with a Portuguese label through Description and a dotted
 * EnumMember key, which serializers that honor EnumMember, such as DataContractSerializer, write
 * instead of the member name. Values 1 to 7 repeat the numbers and labels of StatusSolicitacao,
 * while cancellation outcomes sit apart at 101 to 104.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    public enum StatusIntegracao
    {
        /// <summary>
        /// Values 1 through 7 match StatusSolicitacao number for number, so casting
        /// StatusSolicitacao.Negado to this type gives Negado = 3; renumbering one side breaks that
        /// match.
        /// </summary>
        [System.ComponentModel.Description("Autorizado")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusIntegracao.autorizado")]
        Autorizado = 1,

        [System.ComponentModel.Description("Em análise")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusIntegracao.emAnalise")]
        EmAnalise = 2,

        [System.ComponentModel.Description("Negado")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusIntegracao.negado")]
        Negado = 3,

        [System.ComponentModel.Description("Aguardando justificativa técnica do solicitante")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusIntegracao.aguardandoJustificativa")]
        AguardandoJustificativa = 4,

        [System.ComponentModel.Description("Aguardando documentação do prestador")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusIntegracao.aguardandoDocumentacao")]
        AguardandoDocumentacao = 5,
        
        [System.ComponentModel.Description("Solicitação cancelada")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusIntegracao.solicitacaoCancelada")]
        SolicitacaoCancelada = 6,
        
        [System.ComponentModel.Description("Autorizado parcialmente")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusIntegracao.autorizadoParcialmente")]
        AutorizadoParcialmente = 7,

        /// <summary>
        /// Cancelado through EmAnaliseCancelamento use 101 to 104, above every StatusSolicitacao
        /// value, so casting any of them to StatusSolicitacao gives an unnamed number.
        /// </summary>
        [System.ComponentModel.Description("Cancelado")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusIntegracao.cancelado")]
        Cancelado = 101,

        [System.ComponentModel.Description("Não Cancelado")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusIntegracao.naoCancelado")]
        NaoCancelado = 102,

        [System.ComponentModel.Description("Guia Inexistente")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusIntegracao.guiaInexistente")]
        GuiaInexistente = 103,

        [System.ComponentModel.Description("Cancelamento em Análise")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusIntegracao.emAnaliseCancelamento")]
        EmAnaliseCancelamento = 104,

        /// <summary>
        /// Nenhum is 0, so default(StatusIntegracao) and any unassigned field of this type read as
        /// Nenhum, even though it is declared late.
        /// </summary>
        [System.ComponentModel.Description("")]
        [System.Runtime.Serialization.EnumMember(Value = "")]
        Nenhum = 0,

        /// <summary>
        /// Enum.GetValues sorts by number, not declaration order, so it returns Nenhum first and
        /// Retorno (98) and Executado (99) before Cancelado (101).
        /// </summary>
        [System.ComponentModel.Description("Executado")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusIntegracao.executado")]
        Executado = 99,

        [System.ComponentModel.Description("Retorno")]
        [System.Runtime.Serialization.EnumMember(Value = "main.statusIntegracao.retorno")]
        Retorno = 98
    }
}
