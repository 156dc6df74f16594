/*
 * Supplies a converter for every type except JsonElement and JsonDocument. Each converter
 * deserializes with a fresh options set that copies a few settings from the caller and adds a
 * fixed converter list, and it serializes through SafeJsonSerializer. The culture given to the
 * factory is handed to every inner converter and from there to ForceDecimalConverter.
 */
using System;
using System.Text.Json;
using System.Globalization;
using System.Reflection;
using System.Text.Json.Serialization;

namespace Pelnerex.SharedKernel.Domain.Model.Serializers;

public class NonLoopingJsonConverter : JsonConverterFactory
{
    private readonly CultureInfo _cultureInfo;

    public NonLoopingJsonConverter(CultureInfo cultureInfo)
    {
        _cultureInfo = cultureInfo;
    }
        
    public override bool CanConvert(Type typeToConvert)
    {
        if(typeToConvert == typeof(JsonElement) || typeToConvert == typeof(JsonDocument))
            return false;

        return true;
    }

    public override JsonConverter CreateConverter(Type type, JsonSerializerOptions options)
    {
        // The inner type is private, but its constructor is public, so the Public binding flag
        // finds it. The object array supplies the culture argument.
        var converter = Activator.CreateInstance(typeof(NonLoopingConverterInner<>).MakeGenericType(type),
                                              BindingFlags.Instance | BindingFlags.Public,
                                              null,
                                              new object[] { _cultureInfo },
                                              null);
        return (JsonConverter)converter;
    }
    
    private class NonLoopingConverterInner<TValue> : JsonConverter<TValue>
    {
        private readonly CultureInfo _cultureInfo;

        public NonLoopingConverterInner(CultureInfo cultureInfo)
        {
            _cultureInfo = cultureInfo;
        }

        public override TValue Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // Create a new set of options.  DON'T pass in the options that contain the handler or we'll get recursion.
            var newOptions = new JsonSerializerOptions
            {
                IgnoreNullValues = options.IgnoreNullValues,
                PropertyNameCaseInsensitive = options.PropertyNameCaseInsensitive,
                PropertyNamingPolicy = options.PropertyNamingPolicy,
                DictionaryKeyPolicy = options.DictionaryKeyPolicy,
                WriteIndented = options.WriteIndented,
                Encoder = options.Encoder
            };

            // System.Text.Json uses the first converter in the list that can handle a type, so
            // insertion order decides which one wins where converters overlap.
            newOptions.Converters.Add(new DateTimeConverter());
            newOptions.Converters.Add(new ByteArrayConverter());
            newOptions.Converters.Add(new ForceStringConverter());
            newOptions.Converters.Add(new ForceDecimalConverter(_cultureInfo));
            newOptions.Converters.Add(new ForceIntegerConverter());
            newOptions.Converters.Add(new ForceLongConverter());
            newOptions.Converters.Add(new ValidatorErrorConverter());
            
            return JsonSerializer.Deserialize<TValue>(ref reader, newOptions);
        }
        
        public override void Write(Utf8JsonWriter writer, TValue value, JsonSerializerOptions options)
        {
            // Writing does not use the culture and passes the caller's own options straight on.
            SafeJsonSerializer.Serialize(value, writer, options);
        }
    }
}
