/*
 * Carries a password-change request for one user: the current password, the new one and its
 * confirmation, each trimmed of surrounding whitespace as it is assigned.
 */
namespace Pelnerex.SharedKernel.Auth.Domain.Model.Dtos;

public class AlterarSenha
{
    public AlterarSenha()
    {
    }

    public long UsuarioAuthId { get; set; }

    private string _senhaAtual;

    public string SenhaAtual
    {
        get => _senhaAtual;
        // Trim is called on the value, so the setter needs a non-null string.
        set => _senhaAtual = value.Trim();
    }

    private string _senhaNova;

    public string SenhaNova
    {
        get => _senhaNova;
        set => _senhaNova = value.Trim();
    }

    private string _confirmacaoSenha;

    public string ConfirmacaoSenha
    {
        get => _confirmacaoSenha;
        set => _confirmacaoSenha = value.Trim();
    }
}
