/*
 * Distinguishes two WhatsApp types by explicit values 1 and 2, each tagged with a Description key.
 */
using System.ComponentModel;

namespace Pelnerex.SharedKernel.Domain.Model.Enums
{
    public enum WhatsAppType
    {
        [Description("entities.whatsAppType.meta")]
        Meta = 1,

        [Description("entities.whatsAppType.ialui")]
        Ialui = 2
    }
}
