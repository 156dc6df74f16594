/*
 * Identifies a Uf solely by its integer Codigo value.
 */
namespace Pelnerex.LorlaTec.Dominio.ViewModels.Tiss
{
    public class UfVm
    {
        public int Codigo { get; set; }
    }
}
