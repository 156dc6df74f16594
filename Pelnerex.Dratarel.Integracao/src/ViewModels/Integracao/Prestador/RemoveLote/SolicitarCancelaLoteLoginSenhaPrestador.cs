/*
 * Provider login and password, carried as strings in the cancellation request.
 */
namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.RemoveLote
{
    public class SolicitarCancelaLoteLoginSenhaPrestador
    {
        public string loginPrestador { get; set; }
        public string senhaPrestador { get; set; }
    }
}
