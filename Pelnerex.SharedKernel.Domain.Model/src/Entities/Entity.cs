using System;
using System.Collections.Generic;

namespace Pelnerex.SharedKernel.Domain.Model.Entities
{
    public abstract partial class Entity<TId> : IEquatable<Entity<TId>>, IEntity
    {
        public TId Id { get; set; }

        public override bool Equals(object obj) => Equals(obj as Entity<TId>);

        /// <summary>
        /// Equal when both are the same runtime type with the same Id, and that Id is not the
        /// default (an unsaved entity equals only itself).
        /// </summary>
        public bool Equals(Entity<TId> other)
        {
            if (other is null || other.GetType() != GetType()) return false;
            if (ReferenceEquals(this, other)) return true;
            var comparer = EqualityComparer<TId>.Default;
            return !comparer.Equals(Id, default) && comparer.Equals(Id, other.Id);
        }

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
