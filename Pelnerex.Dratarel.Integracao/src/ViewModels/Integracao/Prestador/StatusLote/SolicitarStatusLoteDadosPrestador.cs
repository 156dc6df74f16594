/*
 * Names the provider querying a batch status, by its code at the operator and its name.
 */
namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.StatusLote
{
    public class SolicitarStatusLoteDadosPrestador
    {
        public string codigoPrestadorNaOperadora { get; set; }
        public string nomePrestador { get; set; }
    }
}
