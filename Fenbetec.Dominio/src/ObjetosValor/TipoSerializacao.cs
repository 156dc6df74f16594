/*
 * Three naming styles, numbered 0 to 2; every later name is an alias sharing one of those values,
 * so Default equals PascalCase.
 */
namespace Fenbetec.Dominio.ObjetosValor
{
    public enum TipoSerializacao
    {
        CamelCase,
        PascalCase,
        UnderscoreCase,
        Default = PascalCase,
        Json = PascalCase,
        JsonSdk = PascalCase,
        Newtonsoft = PascalCase,
        NameCamelCase = CamelCase,
        Auto = CamelCase,
        FormUrlEncoded = CamelCase,
        NameUnderscore = UnderscoreCase
    }
}
