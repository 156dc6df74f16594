// Stand-in for the old static JWT API (JWT.JsonWebToken): Encode and Decode hand on to the
// encoder and decoder of the served JWT 3.0.1 (HMAC algorithms, Json.NET serializer).
using JWT.Algorithms;
using JWT.Serializers;

namespace JWT
{
    public static class JsonWebToken
    {
        private static readonly IJsonSerializer Serializer = new JsonNetSerializer();
        private static readonly IBase64UrlEncoder UrlEncoder = new JwtBase64UrlEncoder();

        public static string Encode(object payload, string key, JwtHashAlgorithm algorithm)
        {
            var encoder = new JwtEncoder(new HMACSHAAlgorithmFactory().Create(algorithm), Serializer, UrlEncoder);
            return encoder.Encode(payload, key);
        }

        /// <summary>The payload as JSON text; with verify a wrong signature throws SignatureVerificationException.</summary>
        public static string Decode(string token, string key, bool verify = true)
        {
            var decoder = new JwtDecoder(Serializer, new JwtValidator(Serializer, new UtcDateTimeProvider()), UrlEncoder);
            return decoder.Decode(token, key, verify);
        }
    }
}
