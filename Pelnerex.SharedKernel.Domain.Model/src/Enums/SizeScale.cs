/*
 * Names six size steps from Default upward, numbered implicitly from 0; each Description spells
 * out the size, such as large for Lg.
 */
using System.ComponentModel;

namespace Pelnerex.SharedKernel.Domain.Model.Enums
{
    public enum SizeScale
    {
        [Description("default")]
        Default,

        [Description("small")]
        Sm,

        [Description("mid")]
        Md,

        [Description("large")]
        Lg,

        [Description("extraLarge")]
        Xl,

        [Description("extraExtraLarge")]
        Xxl,
    }
}
