/*
 * Has one member, setLoteInadimplencia, which takes the default value zero.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.ObjetosValor
{
    public enum CodigoMetodoPtuBatch
    {
        setLoteInadimplencia
    }
}
