using System;
using System.Collections.Generic;
using System.Reflection;

namespace Pelnerex.SharedKernel.Domain.Model.Extensions
{
    public static class TypeExtensions
    {
        /// <summary>
        /// True only for IList&lt;T&gt; itself, not for List&lt;T&gt; or other implementations.
        /// </summary>
        public static bool IsGenericList(this Type source) =>
            source.IsGenericType && source.GetGenericTypeDefinition() == typeof(IList<>);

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
                    // Methods, constructors and nested types are rejected.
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
    }
}
