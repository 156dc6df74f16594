/*
 * Provides two object helpers: a hash that XORs an instance's hash with its runtime type's hash,
 * and an element-by-element cast of an object array into a T array.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Legacy.Extensions
{
    public static class ObjectExtension
    {
        public static int GetCustomHashCode(this object obj)
        {
            return obj.GetHashCode() ^ obj.GetType().GetHashCode();
        }

        public static T[] ParseArray<T>(this object[] source)
        {
            if (source == null)
            {
                return null;
            }

            var destination = new T[source.Length];
            for (var i = 0; i < source.Length; i++)
            {
                // An element that cannot be cast to T throws InvalidCastException.
                destination[i] = (T)source[i];
            }

            return destination;
        }
    }
}
