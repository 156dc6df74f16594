/*
 * Reuses every member of AutorizacaoProcedimentoVm without adding or changing anything.
 */
namespace Pelnerex.LorlaTec.Dominio.ViewModels.Tiss.WS
{
    public class SituacaoAutorizacaoVm : AutorizacaoProcedimentoVm
    {
    }
}
