/*
 * Lets decimals arrive as JSON numbers or as culture-formatted strings, always writing them back
 * as numbers.
 */
using System;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Pelnerex.SharedKernel.Domain.Model.Serializers;

/// <summary>
/// Reads a number or a numeric string (in the given culture); writes a number.
/// </summary>
public class ForceDecimalConverter : JsonConverter<decimal>
{
    private readonly CultureInfo _cultureInfo;

    public ForceDecimalConverter(CultureInfo cultureInfo)
    {
        // A null culture falls back to invariant.
        _cultureInfo = cultureInfo ?? CultureInfo.InvariantCulture;
    }

    public override decimal Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // Strings parse with NumberStyles.Number in the stored culture, so under pt-BR "1.234,5"
        // is 1234.5; other tokens must be JSON numbers that fit a decimal.
        return reader.TokenType == JsonTokenType.String
            ? decimal.Parse(reader.GetString(), NumberStyles.Number, _cultureInfo)
            : reader.GetDecimal();
    }

    public override void Write(Utf8JsonWriter writer, decimal value, JsonSerializerOptions options)
    {
        writer.WriteNumberValue(value);
    }
}
