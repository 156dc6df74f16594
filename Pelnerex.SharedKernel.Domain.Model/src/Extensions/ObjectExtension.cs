/*
 * Reflection helpers for objects. One mixes the instance hash with the type hash. The other
 * upper-cases string properties in place on an object, on the items of its IList<T> properties,
 * and on its properties whose base type name contains ValueObject. Properties marked Email,
 * Telefone, CnpjCpf, SenhaForte or JsonIgnore are skipped. The walk goes only one level deep:
 * collections or value objects nested inside items or value objects are not visited.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json.Serialization;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.SharedKernel.Domain.Model.Extensions
{
    public static class ObjectExtension
    {
        /// <summary>
        /// XORs the object's hash with the hash of its runtime type, so objects of different types
        /// with equal instance hashes usually get different results. A null obj throws.
        /// </summary>
        public static int GetCustomHashCode(this object obj)
        {
            return obj.GetHashCode() ^ obj.GetType().GetHashCode();
        }

        /// <summary>
        /// Mutates entity in place and returns the same instance. Null, empty or whitespace strings
        /// are left unchanged. ToUpper uses the current culture.
        /// </summary>
        public static object ToUpperCasePropertiesString(this object entity)
        {
            foreach (var prop in entity.GetType().GetProperties())
            {
                if (prop.PropertyType == typeof(string) && CanToUpperCase(prop))
                {
                    var value = (string)prop.GetValue(entity);

                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        prop.SetValue(entity, value.ToUpper());
                    }
                }

                if (IsCollection(prop))
                {
                    // Reads the property again by name and casts the value to the non-generic
                    // IList. A value that does not implement IList makes the cast throw.
                    var collection = (IList)entity.GetType().GetProperty(prop.Name)?.GetValue(entity);

                    if (collection != null)
                    {
                        // Each item's properties are scanned by the item's runtime type, so a null
                        // item throws.
                        foreach (var item in collection)
                        {
                            foreach (var prop2 in item.GetType().GetProperties())
                            {
                                if (prop2.PropertyType == typeof(string) && CanToUpperCase(prop2))
                                {
                                    var value = (string)prop2.GetValue(item);

                                    if (!string.IsNullOrWhiteSpace(value))
                                    {
                                        prop2.SetValue(item, value.ToUpper());
                                    }
                                }
                            }
                        }
                    }
                }

                if (IsValueObject(prop))
                {
                    // The value object is changed in place through its setters; a property without
                    // a setter throws on SetValue.
                    var valueObject = entity.GetType().GetProperty(prop.Name)?.GetValue(entity);

                    if (valueObject != null)
                    {
                        foreach (var prop2 in valueObject.GetType().GetProperties())
                        {
                            if (prop2.PropertyType == typeof(string) && CanToUpperCase(prop2))
                            {
                                var value = (string)prop2.GetValue(valueObject);

                                if (!string.IsNullOrWhiteSpace(value))
                                {
                                    prop2.SetValue(valueObject, value.ToUpper());
                                }
                            }
                        }
                    }
                }
            }

            return entity;
        }

        /// <summary>
        /// Only properties whose declared type is the IList&lt;T&gt; interface itself count;
        /// properties declared as List&lt;T&gt; or ICollection&lt;T&gt; do not.
        /// </summary>
        private static bool IsCollection(this PropertyInfo prop)
        {
            var type = prop.PropertyType;
            if (!type.IsGenericType) return false;

            return type.GetGenericTypeDefinition() == typeof(IList<>);
        }

        /// <summary>
        /// Returns false when the property carries any of the five excluded attributes, and true
        /// otherwise.
        /// </summary>
        private static bool CanToUpperCase(this PropertyInfo prop)
        {
            if (prop.GetCustomAttributes(typeof(EmailAttribute), false).Any())
            {
                return false;
            }

            if (prop.GetCustomAttributes(typeof(TelefoneAttribute), false).Any())
            {
                return false;
            }

            if (prop.GetCustomAttributes(typeof(CnpjCpfAttribute), false).Any())
            {
                return false;
            }

            if (prop.GetCustomAttributes(typeof(SenhaForteAttribute), false).Any())
            {
                return false;
            }

            if (prop.GetCustomAttributes(typeof(JsonIgnoreAttribute), false).Any())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Matches by name only: true when the direct base type's name contains ValueObject, e.g. a
        /// class deriving from ValueObject&lt;T&gt; has the base name "ValueObject`1".
        /// </summary>
        private static bool IsValueObject(this PropertyInfo prop)
        {
            if (prop.PropertyType.BaseType != null && prop.PropertyType.BaseType.Name.Contains("ValueObject"))
            {
                return true;
            }

            return false;
        }
    }
}
