/*
 * Kinds of application, numbered from 1 so the default zero matches no member, with Outro set
 * apart at 999. Each Description is a dotted key.
 */
using System.ComponentModel;

namespace Pelnerex.SharedKernel.Auth.Domain.Model.Enums;

public enum TipoApp
{
    [Description("entities.tipoApp.auth")] Auth = 1,
    [Description("entities.tipoApp.finance")] Finance = 2,
    [Description("entities.tipoApp.externalTools")] ExternalTools = 3,
    [Description("entities.tipoApp.clientSideApp")] ClientSideApp = 4,
    [Description("entities.tipoApp.linha")] Linha = 5,
    [Description("entities.tipoApp.outro")] Outro = 999
}
