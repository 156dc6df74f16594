/*
 * Supplies a MaxDepthTextJsonConverter for every requested type except JsonElement and
 * JsonDocument, which keep their built-in handling.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Pelnerex.SharedKernel.Domain.Model.Serializers;

public class MaxDepthTextJsonFactory: JsonConverterFactory
{
    public override bool CanConvert(Type typeToConvert)
    {
        return typeToConvert != typeof(JsonElement) && typeToConvert != typeof(JsonDocument);
    }

    public override JsonConverter CreateConverter(
        Type typeToConvert, JsonSerializerOptions options)
    {
        // The generic type is closed over the requested type at runtime, so a request for Foo
        // yields a MaxDepthTextJsonConverter<Foo>.
        return (JsonConverter)Activator.CreateInstance(
                   typeof(MaxDepthTextJsonConverter<>).MakeGenericType(
                   new Type[] { typeToConvert }));
    }
}
