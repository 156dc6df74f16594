/*
 * Pairs the provider's identity with the withholding amounts of one payment.
 */
namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite
{
    public class ct_retencao
    {
        public ct_prestadorRetencao prestador { get; set; }
        public ct_dadosRetencao dadosRetencao { get; set; }
    }
}
