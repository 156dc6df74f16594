/*
 * Writes an object graph as JSON by hand and drops whatever lies deeper than the options' MaxDepth
 * instead of failing on it. Write passes the model to HandleValue, which switches on the runtime
 * type. Scalars are written directly, dictionaries and lists recurse once per entry or element,
 * and any other object is walked property by property through reflection. HandleValueArray is the
 * entry point for keyless values such as list elements. Read is not supported, so the converter
 * serves only for output.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using Pelnerex.SharedKernel.Domain.Model.Extensions;

namespace Pelnerex.SharedKernel.Domain.Model.Serializers
{
    public class MaxDepthTextJsonConverter<T>: JsonConverter<T>
    {
        /// <summary>
        /// performance central monster - calls itself
        /// </summary>
        private static void HandleValue(Utf8JsonWriter writer, string key, object objectValue, JsonSerializerOptions options)
        {
            // With IgnoreNullValues set, null properties vanish from objects and null elements
            // vanish from arrays, which shortens those arrays.
            if (objectValue == null && options.IgnoreNullValues)
            {
                return;
            }

            // The depth test runs before the property name is written, so a value that is too deep
            // takes its key with it and leaves no dangling name in the output.
            if (writer.CurrentDepth > EffectiveMaxDepth(options))
            {
                return;
            }

            if (key != null)
            {
                if (options.PropertyNamingPolicy == JsonNamingPolicy.CamelCase)
                {
                    // Only the first character is lowered, so "UserName" becomes "userName".
                    // Dictionary keys go through here too, and any other naming policy leaves keys
                    // exactly as declared.
                    key = key.Substring(0, 1).ToLower() + key.Substring(1);
                }

                // skips arrays when it's one level from end
                if (objectValue is IList && (writer.CurrentDepth + 1) >= EffectiveMaxDepth(options))
                {
                    return;
                }

                writer.WritePropertyName(key);
            }

            switch (objectValue)
            {
                // Case order matters: specific scalar types are matched before the collection and
                // reflection fallbacks, and object[] is matched before the general IList case.
                case string svalue:
                    writer.WriteStringValue(svalue);
                    return;
                case DateTime dateValue:
                    writer.WriteStringValue(dateValue);
                    return;
                case Guid guidValue:
                    writer.WriteStringValue(guidValue);
                    return;
                case long longValue:
                    writer.WriteNumberValue(longValue);
                    return;
                case int intValue:
                    writer.WriteNumberValue(intValue);
                    return;
                case float floatValue:
                    writer.WriteNumberValue(floatValue);
                    return;
                case double doubleValue:
                    writer.WriteNumberValue(doubleValue);
                    return;
                case decimal decimalValue:
                    writer.WriteNumberValue(decimalValue);
                    return;
                case bool boolValue:
                    writer.WriteBooleanValue(boolValue);
                    return;
                case short shortValue:
                    writer.WriteNumberValue(shortValue);
                    return;
                case byte byteValue:
                    writer.WriteNumberValue(byteValue);
                    return;
                case DateTimeOffset dateOffsetValue:
                    writer.WriteStringValue(dateOffsetValue);
                    return;
                case TimeSpan timeSpanValue:
                    // The "c" format is the invariant constant form, for example 1.02:03:04.
                    writer.WriteStringValue(timeSpanValue.ToString("c"));
                    return;
                // Each value is written through HandleValue under its own key, so it gets the same
                // depth, null and naming rules as an object property.
                case IDictionary<string, object> rgDict:
                    writer.WriteStartObject();
                    foreach (var pair in rgDict)
                    {
                        HandleValue(writer, pair.Key, pair.Value, options);
                    }
                    writer.WriteEndObject();
                    return;
                case object[] array:
                    writer.WriteStartArray();
                    foreach (var val in array)
                    {
                        HandleValueArray(writer, val, options);
                    }
                    writer.WriteEndArray();
                    return;
                case Enum propValue:
                    // An enum is written as its integer value, not its name.
                    writer.WriteNumberValue(Convert.ToInt32(propValue));
                    return;
                // Handle IList objects in arrays!
                case IList list:
                    {
                        writer.WriteStartArray();
                        foreach (var val in list)
                        {
                            // Each element goes through HandleValue, like object[] elements: values stay
                            // values, nested lists and dictionaries keep their shape, indexers are skipped.
                            HandleValueArray(writer, val, options);
                        }
                        writer.WriteEndArray();
                        return;
                    }
                default:
                {
                    if (objectValue != null)
                    {
                        // try to dump as Dictionary
                        if (objectValue.GetType().IsIDictionary())
                        {
                            writer.WriteStartObject();

                            var rgIDictionary = objectValue as IDictionary;

                            // iterate the keys
                            foreach (var k in rgIDictionary.Keys)
                            {
                                HandleValue(writer,k.ToString(),rgIDictionary[k],options);
                            }
                            writer.WriteEndObject();
                            return;
                        }

                        writer.WriteStartObject();
                        // Public properties of the runtime type are written in reflection order.
                        // Recursion through a self-referencing graph stops only at the depth
                        // limit.
                        foreach (var pi in objectValue.GetType().GetProperties())
                        {
                            // An indexer needs arguments that GetValue(obj, null) cannot supply,
                            // so indexers are skipped.
                            if (pi.GetIndexParameters().Length > 0)
                            {
                                continue;
                            }

                            var name = pi.Name;
                            var propertyValue = pi.GetValue(objectValue, null);

                            HandleValue(writer,name,propertyValue,options);

                        }

                        writer.WriteEndObject();

                        return;
                    }

                    // Reached only for a null value while IgnoreNullValues is off.
                    writer.WriteNullValue();
                    break;
                }
            }
        }

        /// <summary>
        /// MaxDepth of 0 means the serializer default of 64.
        /// </summary>
        private static int EffectiveMaxDepth(JsonSerializerOptions options)
        {
            return options.MaxDepth == 0 ? 64 : options.MaxDepth;
        }

        /// <summary>
        /// Use an internal custom serializer for 'object' type values.
        /// </summary>
        private static void HandleValueArray(Utf8JsonWriter writer, object value, JsonSerializerOptions options)
        {
            // A null key makes HandleValue skip the property-name and list-skip branches, so only
            // the null and depth tests apply to elements.
            HandleValue(writer, null, value, options);
        }

        public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // Deserializing through this converter always throws.
            throw new NotSupportedException();
        }

        public override void Write(Utf8JsonWriter writer, T model, JsonSerializerOptions options)
        {
            // The null key makes the root come out as a bare value without a property name.
            MaxDepthTextJsonConverter<T>.HandleValue(writer, null, model, options);
        }
    }
}
