namespace Fenbetec.Dominio.ObjetosValor
{
    /// <summary>
    /// The first five members must be kept in step with TipoRequisicaoProxy by hand, because
    /// nothing ties the two enums together. The names after Undefined are other names callers use
    /// for Json and Text.
    /// </summary>
    public enum TipoRetornoProxy
    {
        Json,
        Html,
        Xml,
        Text,
        FormUrlEncoded,
        Undefined,
        Default = Json,
        Objeto = Json,
        Nulo = Json,
        JSon = Json,
        NewtownJsonSerialize = Json,
        Salvar_RetornaJsonInvalido = Json,
        String = Text
    }
}
