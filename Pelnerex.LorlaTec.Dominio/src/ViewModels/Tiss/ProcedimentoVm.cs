/*
 * Identifies a procedure by its table, string code and description.
 */
namespace Pelnerex.LorlaTec.Dominio.ViewModels.Tiss
{
    public class ProcedimentoVm
    {
        public TabelaProcedimentoVm TabelaProcedimento { get; set; }
        public string Codigo { get; set; }
        public string Descricao { get; set; }
    }
}
