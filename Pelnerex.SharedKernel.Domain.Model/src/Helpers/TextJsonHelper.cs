/*
 * Each helper gets a new options object from GetOptionsDefault, so default reads and writes follow
 * the same rules.
 */
using System.Globalization;
using System.Text.Json;
using Pelnerex.SharedKernel.Domain.Model.Serializers;

namespace Pelnerex.SharedKernel.Domain.Model.Helpers
{
    /// <summary>
    /// JSON with the project's defaults: camelCase names, names read case-insensitively, and
    /// NonLoopingJsonConverter (lenient reads, depth-limited writes).
    /// </summary>
    public static class TextJsonHelper
    {
        public static JsonSerializerOptions GetOptionsDefault()
        {
            var options = new JsonSerializerOptions
            {
                PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
                PropertyNameCaseInsensitive = true
            };
            options.Converters.Add(new NonLoopingJsonConverter(CultureInfo.InvariantCulture));
            return options;
        }

        /// <summary>
        /// Property names bind in any letter case under these defaults.
        /// </summary>
        public static T ToObject<T>(string json) => JsonSerializer.Deserialize<T>(json, GetOptionsDefault());

        /// <summary>
        /// Goes through the element's raw JSON text so that the default options govern the
        /// conversion.
        /// </summary>
        public static T ToObject<T>(JsonElement element) => ToObject<T>(element.GetRawText());

        /// <summary>
        /// Options passed in replace the defaults entirely, with no camelCase or converter unless
        /// they set them.
        /// </summary>
        public static string ToString(object obj, JsonSerializerOptions options = null) =>
            JsonSerializer.Serialize(obj, options ?? GetOptionsDefault());
    }
}
