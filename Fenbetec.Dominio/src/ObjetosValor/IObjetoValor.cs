namespace Fenbetec.Dominio.ObjetosValor
{
    /// <summary>
    /// Marker of the value objects (ObjetoValor&lt;T&gt;); validation walks them as nested fields.
    /// </summary>
    public interface IObjetoValor
    {
    }
}
