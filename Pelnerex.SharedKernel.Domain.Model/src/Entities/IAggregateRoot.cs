namespace Pelnerex.SharedKernel.Domain.Model.Entities
{
    /// <summary>
    /// Marks the entities that are saved through their own service.
    /// </summary>
    public interface IAggregateRoot
    {
    }
}
