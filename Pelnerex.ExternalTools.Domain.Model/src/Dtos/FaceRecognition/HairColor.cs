namespace Pelnerex.ExternalTools.Domain.Model.Dtos.FaceRecognition
{
    /// <summary>
    /// Classe de HairColor
    /// </summary>
    public class HairColor
    {
        /// <summary>
        /// Nome da cor
        /// </summary>
        public string Color { get; set; }

        /// <summary>
        /// Confidência
        /// </summary>
        public decimal? Confidence { get; set; }
    }
}
