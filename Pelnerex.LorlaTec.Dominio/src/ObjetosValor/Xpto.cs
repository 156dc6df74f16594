/*
 * Internal class with only an empty constructor and no state.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    class Xpto
    {
        public Xpto()
        {

        }
    }
}
