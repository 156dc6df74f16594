/*
 * Login credentials plus a captcha token. The login and password are trimmed on assignment, so
 * their setters need non-null values.
 */
using Pelnerex.SharedKernel.Domain.Model.Dtos;

namespace Pelnerex.SharedKernel.Auth.Domain.Model.Dtos;

public class LoginRequest
{
    private string _login;

    public string Login
    {
        get => _login;
        set => _login = value.Trim();
    }



    private string _password;

    public string Password
    {
        get => _password;
        set => _password = value.Trim();
    }

    public string CaptchaToken { get; set; }
}
