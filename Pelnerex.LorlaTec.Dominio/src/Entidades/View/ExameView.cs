/*
 * View entity exposing only a synonym string for an exam.
 */
namespace Pelnerex.LorlaTec.Dominio.Entidades.View
{
    public class ExameView : Fenbetec.Dominio.Entidades.EntidadeBase
    {
        public string Sinonimo { get; set; }
    }
}
