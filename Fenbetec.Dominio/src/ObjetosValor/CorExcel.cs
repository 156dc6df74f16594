/*
 * Named colours numbered 0 to 6, so default(CorExcel) is Roxo.
 */
namespace Fenbetec.Dominio.ObjetosValor
{
    public enum CorExcel
    {
        Roxo = 0,

        Aqua = 1,

        VerdeClaro = 2,

        Marrom = 3,

        AmareloEscuro = 4,

        Laranja = 5,

        Amarelo = 6
    }
}
