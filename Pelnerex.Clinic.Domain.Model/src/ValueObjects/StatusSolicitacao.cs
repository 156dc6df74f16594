/*
 * Lists request authorization outcomes 1 to 7 with dotted Description keys, plus Nenhum at 0,
 * which is declared last but is still the default value.
 */
using System.ComponentModel;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects;

public enum StatusSolicitacao
{
    /// <summary>
    /// StatusIntegracao reuses these seven names and numbers, so
    /// (StatusIntegracao)(int)StatusSolicitacao.Negado gives StatusIntegracao.Negado (3).
    /// </summary>
    [Description("entities.statusSolicitacao.autorizado")]
    Autorizado = 1,

    [Description("entities.statusSolicitacao.emAnalise")]
    EmAnalise = 2,

    [Description("entities.statusSolicitacao.negado")]
    Negado = 3,

    [Description("entities.statusSolicitacao.aguardandoJustificativa")]
    AguardandoJustificativa = 4,

    [Description("entities.statusSolicitacao.aguardandoDocumentacao")]
    AguardandoDocumentacao = 5,

    [Description("entities.statusSolicitacao.solicitacaoCancelada")]
    SolicitacaoCancelada = 6,

    [Description("entities.statusSolicitacao.autorizadoParcialmente")]
    AutorizadoParcialmente = 7,

    [Description("")]
    Nenhum = 0,

}
