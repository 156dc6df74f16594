/*
 * A marker interface: it declares no members.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Entities
{
    public interface IEntity
    {
    }
}
