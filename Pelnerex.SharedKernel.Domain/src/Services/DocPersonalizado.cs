namespace Pelnerex.SharedKernel.Domain.Services
{
    /// <summary>
    /// Empty default value of an object field in ServicoDefinicao's schema.
    /// </summary>
    public class DocPersonalizado
    {
    }
}
