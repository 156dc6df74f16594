/*
 * Risk-sharing block used under compartilhamentoRisco in both the send and return roots; dates and
 * indicators are plain strings, so no format is checked.
 */
namespace Pelnerex.Dratarel.WebService.CadBenef
{
    public class CompartilhamentoRisco
    {
        public string codigoDaldarenDestino { get; set; }
        public string tipoCompartilhamentoRisco { get; set; }
        public string dataInicioCompartilhamentoRisco { get; set; }
        public string dataFimCompartilhamentoRisco { get; set; }
        public string indicadorGeracaoLogomarca { get; set; }
        public string indicadorGeracaoCodigo { get; set; }
    }
}
