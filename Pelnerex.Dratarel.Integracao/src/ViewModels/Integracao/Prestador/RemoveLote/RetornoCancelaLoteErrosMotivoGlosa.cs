/*
 * One reason a cancellation was refused, given as code and description.
 */
namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.RemoveLote
{
    public class RetornoCancelaLoteErrosMotivoGlosa
    {
        public string codigoGlosa { get; set; }
        public string descricaoGlosa { get; set; }
    }
}
