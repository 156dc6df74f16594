/*
 * View entity holding a user's type and name strings.
 */
namespace Pelnerex.LorlaTec.Dominio.Entidades.View
{
    public class UsuarioMedView : Fenbetec.Dominio.Entidades.EntidadeBase
    {
        public string Tipo { get; set; }
        public string Nome { get; set; }
    }
}
