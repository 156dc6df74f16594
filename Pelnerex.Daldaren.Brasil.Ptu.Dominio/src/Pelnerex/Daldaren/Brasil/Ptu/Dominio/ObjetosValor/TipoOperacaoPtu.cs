/*
 * Three operation kinds numbered 1 to 3; zero, the default, names none.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.ObjetosValor
{
    public enum TipoOperacaoPtu
    {
        TA = 1,

        HML = 2,

        HMLU = 3
    }
}
