/*
 * Batch versions whose names carry their own integer values, V113 being 113.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.ObjetosValor
{
    public enum VersaoPtuBatch
    {
        V80 = 80,

        V90 = 90,

        V91 = 91,

        V100 = 100,

        V110 = 110,

        V113 = 113
    }
}
