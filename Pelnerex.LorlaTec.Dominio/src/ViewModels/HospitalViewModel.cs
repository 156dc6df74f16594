/*
 * An id and name pair for one hospital.
 */
namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class HospitalViewModel
    {
        public long Id { get; set; }
        public string Nome { get; set; }
    }
}
