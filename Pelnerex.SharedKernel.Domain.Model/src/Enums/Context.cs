/*
 * Two contexts: Default as zero, which is the enum's default, and PRD as one.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Enums
{
    public enum Context
    {
        Default = 0,
        PRD = 1
    }
}
