namespace Fenbetec.Dominio.Validacoes
{
    /// <summary>
    /// Named by a using alias in the entities of other parts; it holds nothing.
    /// </summary>
    public static class AttributeListCollection
    {
    }
}
