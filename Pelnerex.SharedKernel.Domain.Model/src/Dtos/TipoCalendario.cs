/*
 * Enumerates three calendar granularities numbered from 1, so the default 0 is not a named member.
 */
using System.ComponentModel;

namespace Pelnerex.SharedKernel.Domain.Model.Dtos
{
    public enum TipoCalendario
    {
        [Description("entities.diario")]
        Diario = 1,
        [Description("entities.mensal")]
        Mensal = 2,
        [Description("entities.anual")]
        Anual = 3
    }
}
