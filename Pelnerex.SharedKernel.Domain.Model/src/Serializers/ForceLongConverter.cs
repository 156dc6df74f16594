/*
 * Converts JSON to long, reading either a bare number or a quoted numeric string in the invariant
 * culture, and always writing a bare number.
 */
using System;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Pelnerex.SharedKernel.Domain.Model.Serializers;

/// <summary>
/// Reads a number or a numeric string; writes a number.
/// </summary>
public class ForceLongConverter : JsonConverter<long>
{
    public override long Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // String tokens go through long.Parse, which allows surrounding spaces and a sign but
        // throws on other text or values outside the long range.
        return reader.TokenType == JsonTokenType.String
            ? long.Parse(reader.GetString(), NumberStyles.Integer, CultureInfo.InvariantCulture)
            : reader.GetInt64();
    }

    public override void Write(Utf8JsonWriter writer, long value, JsonSerializerOptions options)
    {
        writer.WriteNumberValue(value);
    }
}
