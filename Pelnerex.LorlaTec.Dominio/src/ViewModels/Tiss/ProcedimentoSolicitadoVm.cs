/*
 * A requested procedure with its quantity and IdEntidade, a long id.
 */
namespace Pelnerex.LorlaTec.Dominio.ViewModels.Tiss
{
    public class ProcedimentoSolicitadoVm
    {
        public long IdEntidade { get; set; }
        public ProcedimentoVm Procedimento { get; set; }
        public decimal QuantidadeSolicitada { get; set; }
    }
}
