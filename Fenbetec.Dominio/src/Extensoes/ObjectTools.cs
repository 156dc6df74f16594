using System.Collections.Generic;
using System.Reflection;

namespace Fenbetec.Dominio.Extensoes
{
    public static class ObjectTools
    {
        /// <summary>
        /// True, with the value in valor, when source is a T; otherwise false and default(T).
        /// </summary>
        public static bool TryParseTo<T>(this object source, out T valor)
        {
            if (source is T convertido)
            {
                valor = convertido;
                return true;
            }
            valor = default(T);
            return false;
        }

        /// <summary>
        /// Casts each element; an element of another type throws InvalidCastException. Null gives
        /// null.
        /// </summary>
        public static T[] ParseArray<T>(this object[] source)
        {
            if (source == null)
            {
                return null;
            }
            var destino = new T[source.Length];
            for (var i = 0; i < source.Length; i++)
            {
                destino[i] = (T)source[i];
            }
            return destino;
        }

        /// <summary>
        /// True for null and for the type's default value (0 for numbers).
        /// </summary>
        public static bool IsNullOrDefault<T>(this T source)
        {
            return source == null || EqualityComparer<T>.Default.Equals(source, default(T));
        }

        /// <summary>
        /// True for null and for a value equal to default(T).
        /// </summary>
        public static bool IsNullOrDefault<T>(this T? source) where T : struct
        {
            return default(T).Equals(source.GetValueOrDefault());
        }

        /// <summary>
        /// A member-wise (shallow) copy: lists and referenced objects are shared with the source.
        /// </summary>
        public static T Clone<T>(this T source) where T : class
        {
            return (T)typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(source, null);
        }
    }
}
