/*
 * Lists agenda integration kinds starting at 1, so the default 0 is unnamed.
 */
using System.ComponentModel;

namespace Pelnerex.SharedKernel.Domain.Model.Enums
{
    public enum TipoIntegracaoAgenda
    {
        [Description("entities.tipoIntegracaoAgenda.wareline")]
        Wareline = 1
    }
}
