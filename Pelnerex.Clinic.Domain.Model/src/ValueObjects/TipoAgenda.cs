/*
 * Has two values, 1 and 3, each with an alias that shares its number; the aliases carry no
 * Description, and the default 0 matches no member.
 */
using System.ComponentModel;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects;

public enum TipoAgenda
{
    [Description("entities.tipoAgenda.consulta")]
    Consulta = 1,
    ATENDIMENTO = Consulta,

    [Description("entities.tipoAgenda.compromisso")]
    Compromisso = 3,
    Bloqueio = Compromisso,
}
