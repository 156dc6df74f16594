/*
 * Two sex values, 1 and 2, with dotted Description keys; the default 0 matches neither.
 */
using System.ComponentModel;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects;

public enum Sexo
{
    [Description("entities.sexo.masculino")]
    Masculino = 1,

    [Description("entities.sexo.feminino")]
    Feminino = 2,
}
