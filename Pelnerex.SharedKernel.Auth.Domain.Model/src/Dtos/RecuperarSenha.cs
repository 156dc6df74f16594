/*
 * Password-recovery request holding a login, trimmed on assignment, and a captcha response.
 */
namespace Pelnerex.SharedKernel.Auth.Domain.Model.Dtos;

public class RecuperarSenha
{
    private string _login;

    public string Login
    {
        get => _login;
        set => _login = value.Trim();
    }

    public string CaptchaResponse { get; set; }

    public RecuperarSenha()
    {
    }
}
