namespace Pelnerex.ExternalTools.Domain.Model.Dtos.FaceRecognition
{
    /// <summary>
    /// Classe de Blur
    /// </summary>
    public class Blur
    {
        /// <summary>
        /// Nível do blur
        /// </summary>
        public string BlurLevel { get; set; }

        /// <summary>
        /// Valor do Blur
        /// </summary>
        public decimal? Value { get; set; }
    }
}
