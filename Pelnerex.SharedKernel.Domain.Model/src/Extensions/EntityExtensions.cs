using System.Collections;
using System.Linq;
using Pelnerex.SharedKernel.Domain.Model.Entities;

namespace Pelnerex.SharedKernel.Domain.Model.Extensions
{
    public static class EntityExtensions
    {
        /// <summary>
        /// For each entity in the IList&lt;&gt; properties, sets its properties that can hold this
        /// entity (its parent reference) to this entity, then does the same below it.
        /// </summary>
        public static void AddInverseReferences(this EntityBase entity)
        {
            foreach (var lista in entity.GetType().GetProperties().Where(p => p.PropertyType.IsGenericList()))
            {
                if (!(lista.GetValue(entity) is IEnumerable filhos)) continue;

                foreach (var filho in filhos.OfType<EntityBase>())
                {
                    foreach (var pai in filho.GetType().GetProperties().Where(p => p.CanWrite
                                 && p.PropertyType.IsSubclassOf(typeof(EntityBase)) && p.PropertyType.IsInstanceOfType(entity)))
                    {
                        pai.SetValue(filho, entity);
                    }

                    filho.AddInverseReferences();
                }
            }
        }
    }
}
