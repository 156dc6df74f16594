namespace Pelnerex.ExternalTools.Domain.Model.Dtos.FaceRecognition
{
    /// <summary>
    /// Classe de Ocolusão
    /// </summary>
    public class Occlusion
    {
        /// <summary>
        /// Informa se está ocluso a testa
        /// </summary>
        public bool ForeheadOccluded { get; set; }

        /// <summary>
        /// Informa se está ocluso os olhos
        /// </summary>
        public bool EyeOccluded { get; set; }

        /// <summary>
        /// Informa se está ocluso os lábios
        /// </summary>
        public bool MouthOccluded { get; set; }
    }
}
