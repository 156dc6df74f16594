/*
 * Converts byte arrays for System.Text.Json. Reading accepts either a base64 string or a JSON
 * array of numbers, and writing always produces a numeric array.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Pelnerex.SharedKernel.Domain.Model.Serializers;

public class ByteArrayConverter : JsonConverter<byte[]>
{
    public override byte[] Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // The StartArray test comes first because base64 decoding applies only to string tokens.
        if (reader.TokenType != JsonTokenType.StartArray && reader.TryGetBytesFromBase64(out var result))
        {
            return result;
        }

        var data = JsonSerializer.Deserialize<short[]>(ref reader);
        var bytes = new byte[data.Length];

        for (int i = 0; i < data.Length; i++)
        {
            // The unchecked cast keeps only the low 8 bits, so 300 becomes 44 and -1 becomes 255.
            bytes[i] = (byte)data[i];
        }

        return bytes;

    }

    public override void Write(Utf8JsonWriter writer, byte[] value, JsonSerializerOptions options)
    {
        writer.WriteStartArray();

        foreach (var i in value)
        {
            // Each byte is written as its own number, so { 1, 2 } comes out as [1,2], not as
            // base64 text.
            writer.WriteNumberValue(i);
        }

        writer.WriteEndArray();
    }
}
