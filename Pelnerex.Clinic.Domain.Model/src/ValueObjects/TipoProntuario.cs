/*
 * Lists record kinds numbered 1 through 4, each with a dotted key stored in Description; value 0,
 * the default, matches no member.
 */
using System.ComponentModel;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects
{
    public enum TipoProntuario
    {
        [Description("entities.tipoProntuario.atestadoSaudeOcupacional")]
        AtestadoSaudeOcupacional = 1,
        [Description("entities.tipoProntuario.preConsulta")]
        PreConsulta = 2,
        [Description("entities.tipoProntuario.fichaMedica")]
        FichaMedica = 3,
        [Description("entities.tipoProntuario.anexo")]
        Anexo = 4,
    }
}
