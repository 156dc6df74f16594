/*
 * Base for stored entities keyed by a long Id that stamps the creation and change times (local
 * clock) and a new Guid when constructed.
 */
using System;

namespace Pelnerex.SharedKernel.Domain.Model.Entities
{
    public class EntityBase : Entity<long>
    {
        public DateTime DataInclusao { get; set; } = DateTime.Now;
        public DateTime DataAlteracao { get; set; } = DateTime.Now;
        public Guid? Guid { get; set; } = System.Guid.NewGuid();


        public EntityBase()
        {
        }

        /// <summary>
        /// This is a shallow copy, so the clone keeps the same Id and Guid; with a non-zero Id it
        /// therefore equals the original under Entity equality.
        /// </summary>
        public T Clone<T>() where T : EntityBase => (T)MemberwiseClone();

        public override string ToString()
        {
            return Id.ToString();
        }
    }
}
