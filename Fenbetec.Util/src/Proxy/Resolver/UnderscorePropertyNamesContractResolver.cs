using Newtonsoft.Json.Serialization;

namespace Fenbetec.Util.Proxy.Resolver
{
    /// <summary>
    /// Property names in snake_case: "ContratoId" is written and read as "contrato_id".
    /// </summary>
    public class UnderscorePropertyNamesContractResolver : DefaultContractResolver
    {
        public UnderscorePropertyNamesContractResolver()
        {
            NamingStrategy = new SnakeCaseNamingStrategy();
        }
    }
}
