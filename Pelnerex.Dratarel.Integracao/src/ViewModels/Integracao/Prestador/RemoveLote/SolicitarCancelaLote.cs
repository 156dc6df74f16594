/*
 * Cancellation request body: the provider, its credentials and the number of the batch to cancel.
 */
namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.RemoveLote
{
    public class SolicitarCancelaLote
    {
        public SolicitarCancelaLoteDadosPrestador DadosPrestador { get; set; }
        public SolicitarCancelaLoteLoginSenhaPrestador LoginSenhaPrestador { get; set; }
        public string numeroLote { get; set; }
    }
}
