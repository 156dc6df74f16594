namespace Fenbetec.Dominio.ObjetosValor
{
    /// <summary>
    /// This must be kept in step with TipoRequisicaoProxy by hand, because nothing ties the two
    /// enums together.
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
