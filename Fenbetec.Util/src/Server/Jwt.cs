/*
 * Signs objects as HS256 JSON Web Tokens with a key the caller supplies, and reads them back into
 * typed objects.
 */
namespace Fenbetec.Util.Server
{
    using global::Fenbetec.Auth.Dominio.Util;

    using JWT;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// Classe de serviço do JWT
    /// </summary>
    public class Jwt : IJwt
    {
        public string Encode(object origem, string chave)
        {
            return JsonWebToken.Encode(origem, chave, JwtHashAlgorithm.HS256);
        }

        public T Decode<T>(string origem, string chave)
        {
            var configuracoes = new JsonSerializerSettings
                                {
                                    DateTimeZoneHandling = DateTimeZoneHandling.Local
                                };

            // The true argument makes the library verify the signature, and payload dates are
            // converted to local time.
            return JsonConvert.DeserializeObject<T>(JsonWebToken.Decode(origem, chave, true), configuracoes);
        }
    }
}
