/*
 * Identifies a professional council only by its integer Codigo.
 */
namespace Pelnerex.LorlaTec.Dominio.ViewModels.Tiss
{
    public class ConselhoProfissionalVm
    {                
        public int Codigo { get; set; }
    }
}
