/*
 * Carries a PerfilId, a second int id named PerfilHerdar, and a Mensagem text.
 */
namespace Fenbetec.Auth.Dominio.ViewModels
{
    public class HerdarPerfilViewModel
    {
        public int PerfilId { get; set; }
        public int PerfilHerdar { get; set; }
        public string Mensagem { get; set; }
    }
}
