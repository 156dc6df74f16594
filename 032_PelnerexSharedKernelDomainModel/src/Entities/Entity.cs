using System;

namespace Pelnerex.SharedKernel.Domain.Model.Entities
{
    public abstract partial class Entity<TId> : IEquatable<Entity<TId>>, IEntity
    {
        public TId Id { get; set; }

        public override bool Equals(object obj) => Equals(obj as Entity<TId>);

        /// <summary>
        /// The hash comes from Id, so changing Id while the entity sits in a hash set or dictionary
        /// breaks lookups. Unsaved entities with the same default Id share a hash.
        /// </summary>
        public override int GetHashCode() => Id.GetHashCode();

        protected Entity()
        {
        }
    }
}
