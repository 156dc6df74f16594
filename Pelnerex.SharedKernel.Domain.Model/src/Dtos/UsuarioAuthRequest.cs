/*
 * Carries login, password and profile strings for an authentication request, with no validation
 * here.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Dtos
{
    public class UsuarioAuthRequest
    {
        public string Login { get; set; }
        public string Password { get; set; }
        public string Profile { get; set; }
    }
}
