/*
 * Four distinct option values, implicitly numbered 0 through 3.
 */
namespace Fenbetec.Dominio.ObjetosValor
{
    public enum TipoParametroOptions
    {
        PermiteExtensao,
        NaoPermiteExtensao,
        Unico,
        MultipleUniqueFieldValue
    }
}
