/*
 * Names the provider asking for the cancellation, by its code at the operator and its name.
 */
namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.RemoveLote
{
    public class SolicitarCancelaLoteDadosPrestador
    {
        public string codigoPrestadorNaOperadora { get; set; }
        public string nomePrestador { get; set; }
    }
}
