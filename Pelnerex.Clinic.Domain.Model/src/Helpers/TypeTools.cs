/*
 * Reflection and expression-tree helpers, mostly extensions on Type, for reading members from
 * property lambdas, classifying types (value objects, IList<T>, generic subclasses, simple types)
 * and converting between short and bool. The lambda readers unwrap the Convert node that a lambda
 * returning object places around value-type members before taking the member. The methods keep no
 * state between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;

namespace Pelnerex.Clinic.Domain.Model.Helpers
{
    public static class TypeTools
    {
        /// <summary>
        /// Returns the compile-time T, so a list held in an IEnumerable&lt;object&gt; variable
        /// yields object whatever its elements are.
        /// </summary>
        public static Type GetEnumeratedType<T>(this IEnumerable<T> source)
        {
            return typeof(T);
        }

        public static Type GetIListGenericType(this IList source)
        {
            // Reads the runtime type's generic arguments, so a non-generic list such as ArrayList
            // gives null and a type with several arguments gives its first.
            return source.GetType().GenericTypeArguments.FirstOrDefault();
        }

        public static MemberInfo GetMemberInfo<T>(Expression<Func<T, object>> exp)
        {
            Expression body = exp.Body;

            // A lambda returning object wraps value-type members in a Convert node, which is
            // peeled off here; any other unary node is rejected.
            if (body is UnaryExpression convert)
            {
                if (convert.NodeType != ExpressionType.Convert)
                {
                    throw new ArgumentException("Invalid property expression.", nameof(exp));
                }

                body = convert.Operand;
            }
            // Throws InvalidCastException when the body is not a member access, such as a method
            // call; the member returned may be a field or a property.
            return ((MemberExpression)body).Member;
        }

        public static string GetPropertyName<T>(Expression<Func<T, object>> exp) => GetMemberInfo<T>(exp).Name;

        public static string GetPropertyName<T>(this Type source, Expression<Func<T, object>> exp) => GetMemberInfo<T>(exp).Name;

        public static object GetValue(this ValidationContext source, string campo)
        {
            var instancia = source.ObjectInstance;
            // With no public property of that name, prop is null and the next line throws
            // NullReferenceException.
            var prop = instancia.GetType().GetProperty(campo);
            return prop.GetValue(instancia);
        }

        public static bool IsObjetoValor(this Type source)
        {
            // Only the direct base is checked: StatusGuia passes, but a class deriving from
            // StatusGuia does not.
            if (source.BaseType != null && source.BaseType.IsGenericType && source.BaseType.GetGenericTypeDefinition() == typeof(ValueObject<>))
            {
                return true;
            }
            return false;
        }

        public static bool IsGenericList(this Type source)
        {

            // Matches only the IList<> interface itself: typeof(IList<int>) is true,
            // typeof(List<int>) is false.
            if (source.IsGenericType && source.GetGenericTypeDefinition() == typeof(IList<>))
            {
                return true;
            }

            return false;
        }

        public static bool IsGenericListOfSubclass(this Type source, Type tipo)
        {
            

            if (source.IsGenericType && source.GetGenericTypeDefinition() == typeof(IList<>))
            {
                var tipoLista = source.GetTypeInfo().GenericTypeArguments.FirstOrDefault();

                // IsSubclassOf is strict, so IList<tipo> itself is false; only lists of types
                // derived from tipo pass.
                if (tipoLista != null && tipoLista.IsSubclassOf(tipo))
                {
                    return true;
                }
            }

            return false;
        }

        public static bool IsSubclassOfRawGeneric(this Type source, Type baseType)
        {
            var toCheck = source;
            // Walks the class chain from source itself, comparing open generic definitions, so
            // StatusGuia matches typeof(ValueObject<>) on its first base step; interfaces are
            // never visited.
            while (toCheck != null && toCheck != typeof(object))
            {
                var cur = toCheck != null && toCheck.IsGenericType ? toCheck.GetGenericTypeDefinition() : toCheck;
                if (baseType == cur)
                {
                    return true;
                }

                if (toCheck != null)
                    toCheck = toCheck.BaseType;
            }

            return false;
        }

        public static bool IsSimpleType(
        this Type source)
        {
            // Nullable<T> is unwrapped and tested again, so int? counts as simple; every struct
            // counts, and among classes only string and types whose TypeCode is not Object do.
            return
                source.IsGenericType && source.GetGenericTypeDefinition() == typeof(Nullable<>) ?
                    IsSimpleType(Nullable.GetUnderlyingType(source)) :
                    source.IsValueType || source.IsPrimitive ||
                      new[] {
                             typeof(String),
                             typeof(Decimal),
                             typeof(DateTime),
                             typeof(DateTimeOffset),
                             typeof(TimeSpan),
                             typeof(Guid)
                      }.Contains(source) ||
                      Convert.GetTypeCode(source) != TypeCode.Object;
        }

        public static bool ToBool(this short source) => source != 0;

        public static short ToShort(this bool source) => source ? (short)1 : (short)0;

        /// <summary>
        /// For a value type the null test is never true, so the result rests on comparison with
        /// default, e.g. 0 for int.
        /// </summary>
        public  static bool IsNullOrDefault<T>(this T source) => source == null ? true : EqualityComparer<T>.Default.Equals(source, default);

        /// <summary>
        /// Verifica se o valor passado como parâmetro é o default para o tipo struct do nullable.
        /// </summary>
        /// <typeparam name="T">Tipo que será comparado</typeparam>
        /// <param name="source">Valor que será comparado</param>
        public static bool IsNullOrDefault<T>(this T? source) where T : struct => default(T).Equals(source.GetValueOrDefault());

        /// <summary>
        /// Unlike GetMemberInfo, this unwraps any unary node whose operand is a member access, not
        /// only Convert.
        /// </summary>
        public static PropertyInfo GetPropertyFromExpression<T>(this Expression<Func<T, object>> source)
        {
            MemberExpression Exp = null;

            //this line is necessary, because sometimes the expression comes in as Convert(originalexpression)
            if (source.Body is UnaryExpression)
            {
                var UnExp = (UnaryExpression)source.Body;
                if (UnExp.Operand is MemberExpression)
                {
                    Exp = (MemberExpression)UnExp.Operand;
                }
                else
                    throw new ArgumentException();
            }
            else if (source.Body is MemberExpression)
            {
                Exp = (MemberExpression)source.Body;
            }
            else
            {
                throw new ArgumentException();
            }

            // Throws InvalidCastException when the member is a field rather than a property.
            return (PropertyInfo)Exp.Member;
        }
    }
}
