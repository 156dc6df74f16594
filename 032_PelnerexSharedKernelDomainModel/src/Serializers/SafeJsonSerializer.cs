using System.Text.Json;

namespace Pelnerex.SharedKernel.Domain.Model.Serializers
{
    /// <summary>
    /// Writes through MaxDepthTextJsonConverter, which drops what lies deeper than
    /// options.MaxDepth (64 when unset) instead of failing on cycles.
    /// </summary>
    public static class SafeJsonSerializer
    {
        public static void Serialize<T>(T value, Utf8JsonWriter writer, JsonSerializerOptions options)
        {
            if (options.MaxDepth == 0)
            {
                options = new JsonSerializerOptions(options) { MaxDepth = 64 };
            }

            new MaxDepthTextJsonConverter<T>().Write(writer, value, options);
        }
    }
}
