/*
 * Categories of contract history entries: discount kinds take 0 to 3, charged items 10 to 12, and
 * Outro 90. Zero, the default, is Desconto. Each Description is a dotted key naming its member.
 */
using System.ComponentModel;

namespace Pelnerex.SharedKernel.Auth.Domain.Model.Enums;

public enum TipoHistoricoContrato
{
    [Description("entities.tipoHistoricoContrato.desconto")]
    Desconto = 0,

    [Description("entities.tipoHistoricoContrato.descontoProporcional")]
    DescontoProporcional = 1,

    [Description("entities.tipoHistoricoContrato.descontoExperiencia")]
    DescontoExperiencia = 2,

    [Description("entities.tipoHistoricoContrato.descontoEncerramento")]
    DescontoEncerramento = 3,

    [Description("entities.tipoHistoricoContrato.software")]
    Software = 10,

    [Description("entities.tipoHistoricoContrato.sms")]
    Sms = 11,

    [Description("entities.tipoHistoricoContrato.videoCall")]
    VideoCall = 12,

    [Description("entities.tipoHistoricoContrato.outro")]
    Outro = 90
}
