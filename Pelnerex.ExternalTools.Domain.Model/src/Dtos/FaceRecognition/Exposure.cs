namespace Pelnerex.ExternalTools.Domain.Model.Dtos.FaceRecognition
{
    /// <summary>
    /// Classe de Exposure
    /// </summary>
    public class Exposure
    {
        /// <summary>
        /// Nível da exposição
        /// </summary>
        public string ExposureLevel { get; set; }

        /// <summary>
        /// Valor da exposição
        /// </summary>
        public decimal? Value { get; set; }
    }
}
