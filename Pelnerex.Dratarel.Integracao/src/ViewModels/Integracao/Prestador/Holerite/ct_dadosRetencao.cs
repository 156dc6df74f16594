namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite
{
    public class ct_dadosRetencao
    {
        public string dataInforme { get; set; }

        /// <summary>
        /// Amounts as text with a dot as decimal separator, e.g. "1500.00".
        /// </summary>
        public string valorRemuneracao { get; set; }
        public string valorRetencao { get; set; }
    }
}
