/*
 * Reads and writes ValidatorError so that its three fields travel as JSON strings. Reading loads
 * the whole object into a JsonDocument and keeps the text of each known property, whatever its
 * kind. Writing emits all three fields as strings, named through the options' naming policy.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using Pelnerex.SharedKernel.Domain.Model.Dtos;

namespace Pelnerex.SharedKernel.Domain.Model.Serializers;

/// <summary>
/// ValidatorError with its Value as text: a value of any JSON kind is read as its text.
/// </summary>
public class ValidatorErrorConverter : JsonConverter<ValidatorError>
{
    public override ValidatorError Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        using var document = JsonDocument.ParseValue(ref reader);
        var error = new ValidatorError();
        foreach (var property in document.RootElement.EnumerateObject())
        {
            // A null stays null and a string loses its quotes. Numbers, booleans, objects and
            // arrays keep their raw JSON text, so a Value of 12 becomes "12".
            var text = property.Value.ValueKind switch
            {
                JsonValueKind.Null => null,
                JsonValueKind.String => property.Value.GetString(),
                _ => property.Value.GetRawText()
            };

            // Only the camelCase or PascalCase spelling of each name matches. Other properties are
            // ignored, and fields that are absent stay at their defaults.
            if (property.NameEquals("errorMessage") || property.NameEquals("ErrorMessage"))
                error.ErrorMessage = text;
            else if (property.NameEquals("property") || property.NameEquals("Property"))
                error.Property = text;
            else if (property.NameEquals("value") || property.NameEquals("Value"))
                error.Value = text;
        }

        return error;
    }

    public override void Write(Utf8JsonWriter writer, ValidatorError value, JsonSerializerOptions options)
    {
        writer.WriteStartObject();
        writer.WriteString(Name("ErrorMessage", options), value.ErrorMessage);
        writer.WriteString(Name("Property", options), value.Property);
        writer.WriteString(Name("Value", options), value.Value?.ToString());
        writer.WriteEndObject();
    }

    private static string Name(string name, JsonSerializerOptions options) => options.PropertyNamingPolicy?.ConvertName(name) ?? name;
}
