/*
 * A System.Text.Json converter whose Write output is exactly what Read parses back.
 */
using System;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Pelnerex.SharedKernel.Domain.Model.Serializers;

/// <summary>
/// Reads and writes dates as ISO-8601 text.
/// </summary>
public class DateTimeConverter : JsonConverter<DateTime>
{
    public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // Under RoundtripKind, a trailing Z gives Utc, an offset converts to Local, and no zone
        // gives Unspecified.
        return DateTime.Parse(reader.GetString(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
    }

    public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
    {
        // The "o" format keeps seven fraction digits and the Kind marker.
        writer.WriteStringValue(value.ToString("o", CultureInfo.InvariantCulture));
    }
}
