/*
 * Three language choices numbered from zero; PtBr is the default value.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Enums
{
    public enum Linguagem
    {
        PtBr = 0,
        EnUs = 1,
        EsAl = 2
    }
}
