using System.Text.Json;

namespace Pelnerex.SharedKernel.Domain.Model.Serializers
{
    /// <summary>
    /// Writes through MaxDepthTextJsonConverter, which drops what lies deeper than its MaxDepth
    /// instead of failing on cycles. The writer refuses to open an object or array at its own
    /// MaxDepth (64 when unset), so the converter is given one level less.
    /// </summary>
    public static class SafeJsonSerializer
    {
        public static void Serialize<T>(T value, Utf8JsonWriter writer, JsonSerializerOptions options)
        {
            var converterOptions = new JsonSerializerOptions(options) { MaxDepth = (options.MaxDepth == 0 ? 64 : options.MaxDepth) - 1 };
            new MaxDepthTextJsonConverter<T>().Write(writer, value, converterOptions);
        }
    }
}
