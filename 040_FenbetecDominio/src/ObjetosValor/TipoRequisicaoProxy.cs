namespace Fenbetec.Dominio.ObjetosValor
{
    /// <summary>
    /// This is the same member list as TipoRetornoProxy, but the two enums are separate types and
    /// are not interchangeable.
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
