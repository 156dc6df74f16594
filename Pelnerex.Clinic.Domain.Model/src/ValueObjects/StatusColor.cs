/*
 * Names colours 0 to 5 with dotted Description keys; Nenhum sits at 0 and is the default, so a
 * colour that is never set equals Nenhum.
 */
using System.ComponentModel;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects;

public enum StatusColor
{
    [Description("entities.statusColor.nenhum")]
    Nenhum = 0,

    [Description("entities.statusColor.verde")]
    Verde = 1,

    [Description("entities.statusColor.laranja")]
    Laranja = 2,

    [Description("entities.statusColor.amarelo")]
    Amarelo = 3,

    [Description("entities.statusColor.azul")]
    Azul = 4,

    [Description("entities.statusColor.vermelho")]
    Vermelho = 5,
}
