/*
 * Converts JSON to int, reading either a bare number or a quoted numeric string in the invariant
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
public class ForceIntegerConverter : JsonConverter<int>
{
    public override int Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // String tokens go through int.Parse, which allows surrounding spaces and a sign but
        // throws on other text or values outside the int range.
        return reader.TokenType == JsonTokenType.String
            ? int.Parse(reader.GetString(), NumberStyles.Integer, CultureInfo.InvariantCulture)
            : reader.GetInt32();
    }

    public override void Write(Utf8JsonWriter writer, int value, JsonSerializerOptions options)
    {
        writer.WriteNumberValue(value);
    }
}
