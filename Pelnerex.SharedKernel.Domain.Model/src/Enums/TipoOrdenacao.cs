/*
 * Sort direction; each alias shares its member's value, and ASC is the default.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Enums
{
    public enum TipoOrdenacao
    {
        ASC = 0,
        CRESCENTE = ASC,
        DESC = 1,
        Decrescente = DESC
    }
}
