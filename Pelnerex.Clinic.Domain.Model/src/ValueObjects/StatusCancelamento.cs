/*
 * Holds cancellation outcomes numbered 1 to 4 with dotted Description keys; no member is 0, so the
 * default value matches no member.
 */
using System.ComponentModel;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects;

public enum StatusCancelamento
{
    [Description("entities.statusCancelamento.cancelado")]
    Cancelado = 1,

    [Description("entities.statusCancelamento.naoCancelado")]
    NaoCancelado = 2,

    [Description("entities.statusCancelamento.guiaInexistente")]
    GuiaInexistente = 3,

    [Description("entities.statusCancelamento.emAnalise")]
    EmAnalise = 4,
}
