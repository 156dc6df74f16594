/*
 * Fisica and Empresa alias PessoaFisica (1) and PessoaJuridica (2); zero is unnamed.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Enums
{
    public enum TipoPessoa
    {
        PessoaFisica = 1,
        Fisica = PessoaFisica,
        PessoaJuridica = 2,
        Empresa = PessoaJuridica
    }
}
