/*
 * Carries an app token, a user token, a name and an action, with a flag for whether that action is
 * permitted.
 */
namespace Fenbetec.Api.ViewModels
{
    public class AcaoPermitidaViewModel
    {
        public string AppToken { get; set; }
        public string UsuarioToken { get; set; }
        public string Nome { get; set; }
        public string Acao { get; set; }
        public bool Permitido { get; set; }
    }
}
