/*
 * Combines request and cancellation outcomes in one enum with dotted Description keys. Values 1 to
 * 7 share names and numbers with StatusSolicitacao, and 101 to 104 equal StatusCancelamento's 1 to
 * 4 plus 100; for example, EmAnalise there is 4, while EmAnaliseCancelamento here is 104.
 */
using System.ComponentModel;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects;

public enum StatusIntegracao
{
    [Description("entities.statusIntegracao.autorizado")]
    Autorizado = 1,

    [Description("entities.statusIntegracao.emAnalise")]
    EmAnalise = 2,

    [Description("entities.statusIntegracao.negado")]
    Negado = 3,

    [Description("entities.statusIntegracao.aguardandoJustificativa")]
    AguardandoJustificativa = 4,

    [Description("entities.statusIntegracao.aguardandoDocumentacao")]
    AguardandoDocumentacao = 5,

    [Description("entities.statusIntegracao.solicitacaoCancelada")]
    SolicitacaoCancelada = 6,

    [Description("entities.statusIntegracao.autorizadoParcialmente")]
    AutorizadoParcialmente = 7,

    [Description("entities.statusIntegracao.cancelado")]
    Cancelado = 101,

    [Description("entities.statusIntegracao.naoCancelado")]
    NaoCancelado = 102,

    [Description("entities.statusIntegracao.guiaInexistente")]
    GuiaInexistente = 103,

    [Description("entities.statusIntegracao.emAnaliseCancelamento")]
    EmAnaliseCancelamento = 104,

    [Description("")]
    Nenhum = 0,

    /// <summary>
    /// Executado (99) and Retorno (98) fall between the two blocks numerically, so Enum.GetValues
    /// places them after 7 and before 101.
    /// </summary>
    [Description("entities.statusIntegracao.executado")]
    Executado = 99,

    [Description("entities.statusIntegracao.retorno")]
    Retorno = 98,
}
