namespace Pelnerex.ExternalTools.Domain.Model.Dtos.FaceRecognition
{
    /// <summary>
    /// Classe de Noise
    /// </summary>
    public class Noise
    {
        /// <summary>
        /// Valor do nível do noise
        /// </summary>
        public string NoiseLevel { get; set; }

        /// <summary>
        /// Valor do noise
        /// </summary>
        public decimal? Value { get; set; }
    }
}
