/*
 * Identifies a procedure table by its integer Codigo alone.
 */
namespace Pelnerex.LorlaTec.Dominio.ViewModels.Tiss
{
    public class TabelaProcedimentoVm
    {
        public int Codigo { get; set; }
    }
}
