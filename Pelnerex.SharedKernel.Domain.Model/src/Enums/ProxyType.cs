/*
 * An enum with one member, Domain, which is also its default.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Enums
{
    public enum ProxyType
    {
        Domain = 0
    }
}
