/*
 * Sucesso and Erro alias Success and Error; Warning and Update stand alone.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Enums
{
    public enum StatusMessage
    {
        Success = 0,
        Sucesso = Success,
        Error = 1,
        Erro = Error,
        Warning = 2,
        Update = 3
    }
}
