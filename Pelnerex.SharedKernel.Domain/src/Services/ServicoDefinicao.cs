/*
 * Uses reflection to describe an entity type from its public properties, shaped as {schema: {id:
 * "id", fields: {...}}}. Each property is first reduced to one type: list-like properties use
 * their element type, and nullables use their underlying type. GetJsEquivalent then maps that
 * type, and properties with no mapping are left out. Field names are camel-cased.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Pelnerex.SharedKernel.Domain.Services
{
    public static class ServicoDefinicao
    {
        public static Dictionary<string, object> ConverterEntidadeParaJson<T>() where T : EntityBase
        {
            var props = typeof(T).GetProperties();
            var fields = new Dictionary<string, object>();
            foreach (var propInfo in props)
            {
                // A list type with no generic argument gives null here, and the whole method then
                // returns null instead of a partial schema.
                var tipoArg = propInfo.PropertyType.IsGenericList() ? propInfo.PropertyType.GetTypeInfo().GenericTypeArguments.FirstOrDefault() : propInfo.PropertyType;

                if (tipoArg == null)
                    return null;

                if (IsNullable(tipoArg))
                    tipoArg = Nullable.GetUnderlyingType(tipoArg);

                var js = tipoArg.GetJsEquivalent();
                if (js != null)
                {
                    // Enums are described as numbers, with the GetJsEquivalent result kept under
                    // definicao.
                    if (tipoArg != null && tipoArg.IsEnum)
                    {
                        var attr = new Dictionary<string, object> {
                            { "type", "number" },
                            { "definicao", js }
                        };

                        fields.Add(propInfo.Name.ToCamelCase(), attr);
                    }
                    else
                    {
                        if (tipoArg == typeof(ValueObject<>))
                        {
                            fields.Add(propInfo.Name.ToCamelCase(), js);
                        }
                        else
                        {

                            var attr = new Dictionary<string, object> {
                                { "type", js }
                            };

                            // Date fields default to null and object fields to a new
                            // DocPersonalizado; other types get no default.
                            if (js.ToString() == "date")
                                attr.Add("defaultValue", null);
                            else if (js.ToString() == "object")
                                attr.Add("defaultValue", new DocPersonalizado());

                            // Add throws ArgumentException when two properties camel-case to the
                            // same key.
                            fields.Add(propInfo.Name.ToCamelCase(), attr);
                        }
                    }
                }
            }

            return new Dictionary<string, object>
            {
                {
                    "schema",
                    new Dictionary<string, object>
                        {
                            { "id", "id" },
                            { "fields", fields }
                        }
                }
            };
        }

        /// <summary>
        /// True only for Nullable&lt;T&gt; value types; reference types return false.
        /// </summary>
        static bool IsNullable(Type type)
        {
            return Nullable.GetUnderlyingType(type) != null;
        }
    }
}
