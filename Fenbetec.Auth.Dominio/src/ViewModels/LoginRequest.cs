/*
 * Carries a login, a Senha, an app token and a contract id.
 */
namespace Fenbetec.Auth.Dominio.ViewModels
{
    public class LoginRequest
    {
        public string Login { get; set; }
        public string Senha { get; set; }
        public string AppToken { get; set; }
        public long ContratoId { get; set; }
    }
}
