using JWT;
using JWT.Algorithms;
using JWT.Serializers;
using Pelnerex.SharedKernel.Domain.Model.Interfaces;

namespace ClinicExample.Host
{
    /// <summary>
    /// What a host hands in as ITokenGenerator: the payload signed HS256 with JWT 3.0.1.
    /// </summary>
    public class TokenGenerator : ITokenGenerator
    {
        private static readonly IJsonSerializer Serializer = new JsonNetSerializer();
        private static readonly IBase64UrlEncoder UrlEncoder = new JwtBase64UrlEncoder();

        public string GerarTokenString(object token, string secret)
        {
            return new JwtEncoder(new HMACSHA256Algorithm(), Serializer, UrlEncoder).Encode(token, secret);
        }

        /// <summary>
        /// The payload of a token signed with secret (a wrong signature throws SignatureVerificationException).
        /// </summary>
        public static T Decode<T>(string token, string secret)
        {
            var decoder = new JwtDecoder(Serializer, new JwtValidator(Serializer, new UtcDateTimeProvider()), UrlEncoder);
            return decoder.DecodeToObject<T>(token, secret, true);
        }
    }
}
