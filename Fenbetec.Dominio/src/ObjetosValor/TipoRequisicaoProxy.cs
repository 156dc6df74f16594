namespace Fenbetec.Dominio.ObjetosValor
{
    /// <summary>
    /// The first five members are those of TipoRetornoProxy, but the two enums are separate types
    /// and are not interchangeable. The names after them are other names callers use for Json.
    /// </summary>
    public enum TipoRequisicaoProxy
    {
        Json,
        Html,
        Xml,
        Text,
        FormUrlEncoded,
        Default = Json,
        DoIAS = Json,
        MesmoUsuarioAntigo = Json,
        JSon = Json,
        Assincrona = Json,
        Https = Json,
        Token = Json,
        WebRequest = Json
    }
}
