/*
 * Reads JSON booleans, numbers and strings into .NET strings, so a boolean or numeric value bound
 * to a string property does not fail to deserialize. Writing emits the string unchanged.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Pelnerex.SharedKernel.Domain.Model.Serializers;

public class ForceStringConverter : JsonConverter<string>
{
    public override string Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        switch (reader.TokenType)
        {
            case JsonTokenType.True:
                // bool.ToString gives "True", and lowering it yields "true", which matches the
                // JSON literal spelling.
                return reader.GetBoolean().ToString().ToLower();
            case JsonTokenType.False:
                return reader.GetBoolean().ToString().ToLower();
            case JsonTokenType.Number:
                // try to interpret numeric value as Int64
                if (reader.TryGetInt64(out var lvalue))
                {
                    // An integer within Int64 range comes back as its digits, so 42 becomes "42".
                    return lvalue.ToString();
                }
                else if (reader.TryGetInt64(out var result2))
                {
                    return result2.ToString();
                }
                // try to interpret numberic value as double (float)
                if (reader.TryGetDouble(out var dvalue))
                {
                    // A fractional value such as 1.5 fails the Int64 reads and lands here, and the
                    // invariant culture keeps the dot, giving "1.5" in any locale.
                    return dvalue.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    return reader.GetInt64().ToString();
                }
            default:
                // String tokens pass through as they are, and a null token yields null.
                return reader.GetString();
        }
    }
    public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options)
    {
        writer.WriteStringValue(value);
    }
}
