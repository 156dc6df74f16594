namespace Pelnerex.Dratarel.WebService.CadBenef
{
    /// <summary>
    /// Define Daldaren
    /// </summary>
    public class Daldaren
    {
        /// <summary>
        /// Código Daldaren Origem
        /// </summary>
        public string codigoDaldarenOrigem { get; set; }

        /// <summary>
        /// Código Daldaren Destino
        /// </summary>
        public string codigoDaldarenDestino { get; set; }
    }
}
