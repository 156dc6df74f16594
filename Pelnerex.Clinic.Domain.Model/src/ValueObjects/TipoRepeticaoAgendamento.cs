/*
 * Names the ways a repeating appointment recurs, each with a translation key in Description.
 */
using System.ComponentModel;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects
{
    /// <summary>
    /// Values step by five, which leaves numbers free between existing kinds.
    /// </summary>
    public enum TipoRepeticaoAgendamento
    {
        [Description("entities.tipoRepeticaoAgendamento.diariamente")]
        Diariamente = 5,

        [Description("entities.tipoRepeticaoAgendamento.semanalmente")]
        Semanalmente = 10,

        [Description("entities.tipoRepeticaoAgendamento.mensalmenteTrintaDias")]
        MensalmenteTrintaDias = 15,

        [Description("entities.tipoRepeticaoAgendamento.mensalmenteMesmoDia")]
        MensalmenteMesmoDia = 20
    }
}
