namespace Pelnerex.ExternalTools.Domain.Model.Dtos.FaceRecognition
{
    /// <summary>
    /// Classe de emoções
    /// </summary>
    public class Emotion
    {
        /// <summary>
        /// Emoção de raiva
        /// </summary>
        public decimal? Anger { get; set; }

        /// <summary>
        /// Emoção de desprezo
        /// </summary>
        public decimal? Contempt { get; set; }

        /// <summary>
        /// Emoção de nojo
        /// </summary>
        public decimal? Disgust { get; set; }

        /// <summary>
        /// Emoção de medo
        /// </summary>
        public decimal? Fear { get; set; }

        /// <summary>
        /// Emoção de felicidade
        /// </summary>
        public decimal? Happiness { get; set; }

        /// <summary>
        /// Emoção neutra
        /// </summary>
        public decimal? Neutral { get; set; }

        /// <summary>
        /// Emoção de tristeza
        /// </summary>
        public decimal? Sadness { get; set; }

        /// <summary>
        /// Emoção de surpresa
        /// </summary>
        public decimal? Surprise { get; set; }
    }
}
