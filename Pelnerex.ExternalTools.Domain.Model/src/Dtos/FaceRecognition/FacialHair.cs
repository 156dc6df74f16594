namespace Pelnerex.ExternalTools.Domain.Model.Dtos.FaceRecognition
{
    /// <summary>
    /// Classe de FacialHair
    /// </summary>
    public class FacialHair
    {
        /// <summary>
        /// Informações de bigode
        /// </summary>
        public decimal? Moustache { get; set; }

        /// <summary>
        /// Informações de barba
        /// </summary>
        public decimal? Beard { get; set; }

        /// <summary>
        /// Informações de costeleta
        /// </summary>
        public decimal? Sideburns { get; set; }
    }
}
