namespace Pelnerex.ExternalTools.Domain.Model.Dtos.FaceRecognition
{
    /// <summary>
    /// Classe de Makeup
    /// </summary>
    public class Makeup
    {
        /// <summary>
        /// Informa se os olhos estão maquiados
        /// </summary>
        public bool EyeMakeup { get; set; }

        /// <summary>
        /// Informa se os lábios estão maquiados
        /// </summary>
        public bool LipMakeup { get; set; }
    }
}
