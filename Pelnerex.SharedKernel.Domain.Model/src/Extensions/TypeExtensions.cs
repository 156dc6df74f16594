/*
 * Reflection helpers that classify types and members. They detect IList<T> and IDictionary types
 * and get the type of a field, property or event. They also map .NET types to JavaScript type
 * names, and GetJsEquivalent expands enums into value/text pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Pelnerex.SharedKernel.Domain.Model.Extensions
{
    public static class TypeExtensions
    {
        /// <summary>
        /// True only when the type is IList&lt;T&gt; itself; List&lt;T&gt; gives false.
        /// </summary>
        public static bool IsGenericList(this Type source) =>
            source.IsGenericType && source.GetGenericTypeDefinition() == typeof(IList<>);

        /// <summary>
        /// Returns the field type, property type or event handler type. Methods, constructors and
        /// any other member kind throw ArgumentException.
        /// </summary>
        public static Type GetMemberUnderlyingType(this MemberInfo member)
        {
            switch (member.MemberType)
            {
                case MemberTypes.Field:
                    return ((FieldInfo)member).FieldType;
                case MemberTypes.Property:
                    return ((PropertyInfo)member).PropertyType;
                case MemberTypes.Event:
                    return ((EventInfo)member).EventHandlerType;
                default:
                    throw new ArgumentException("MemberInfo must be if type FieldInfo, PropertyInfo or EventInfo",
                        "member");
            }
        }

        /// <summary>
        /// Compares exact types only, so int? and byte fall through to "object". Enums map to
        /// "string" and DateTime maps to "date".
        /// </summary>
        public static string GetJavaScriptType(this Type type)
        {
            if (type == typeof(string))
            {
                return "string";
            }

            if (type == typeof(short) || type == typeof(int) || type == typeof(long) || type == typeof(decimal) ||
                type == typeof(double) || type == typeof(float))
            {
                return "number";
            }

            if (type == typeof(bool))
            {
                return "boolean";
            }

            if (type == typeof(DateTime))
            {
                return "date";
            }

            return !type.IsEnum ? "object" : "string";
        }

        /// <summary>
        /// True for types that implement the non-generic IDictionary, such as
        /// Dictionary&lt;TKey,TValue&gt; or Hashtable. A type that implements only
        /// IDictionary&lt;TKey,TValue&gt; gives false.
        /// </summary>
        public static bool IsIDictionary(this Type type) => typeof(IDictionary).IsAssignableFrom(type);

        /// <summary>
        /// The JS type name of a (non-nullable) type: "string", "number", "boolean", "date" or
        /// "object"; for an enum, its members as { value, text }; null for a struct without one.
        /// </summary>
        public static object GetJsEquivalent(this Type type)
        {
            if (type.IsEnum)
            {
                // Each distinct enum value becomes { value: its int, text: GetDescription() }, and
                // names that share a value appear once. Convert.ToInt32 throws OverflowException
                // for values outside the int range.
                return Enum.GetValues(type).Cast<Enum>().Distinct()
                    .Select(x => new Dictionary<string, object> { { "value", Convert.ToInt32(x) }, { "text", x.GetDescription() } })
                    .ToList();
            }

            if (type == typeof(string) || type == typeof(char) || type == typeof(Guid))
                return "string";

            if (type == typeof(byte) || type == typeof(short) || type == typeof(int) || type == typeof(long)
                || type == typeof(decimal) || type == typeof(double) || type == typeof(float))
                return "number";

            if (type == typeof(bool))
                return "boolean";

            if (type == typeof(DateTime) || type == typeof(DateTimeOffset))
                return "date";

            // Any other class or interface gives "object". Any other struct gives null, including
            // Nullable<T> such as int? and types such as TimeSpan.
            return type.IsClass || type.IsInterface ? "object" : null;
        }
    }
}
