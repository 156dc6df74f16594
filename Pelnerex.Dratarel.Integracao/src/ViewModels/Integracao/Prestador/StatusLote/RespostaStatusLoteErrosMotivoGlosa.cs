/*
 * One reason a batch is unknown or refused, given as code and description.
 */
namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.StatusLote
{
    public class RespostaStatusLoteErrosMotivoGlosa
    {
        public string codigoGlosa { get; set; }
        public string descricaoGlosa { get; set; }
    }
}
