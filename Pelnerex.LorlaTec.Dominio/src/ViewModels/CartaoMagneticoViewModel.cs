/*
 * Holds an IsCard flag and the Trilhas text read from a magnetic card.
 */
namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class CartaoMagneticoViewModel
    {
        public bool IsCard { get; set; }
        public string Trilhas { get; set; }
    }
}
