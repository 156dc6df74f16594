using System;

namespace Pelnerex.ExternalTools.Domain.Model.Dtos.FaceRecognition
{
    /// <summary>
    /// Classe de Mask
    /// </summary>
    public class Mask
    {
        /// <summary>
        /// Tipo de mascara
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Informa se nariz e boca estão cobertos
        /// </summary>
        public bool NoseAndMouthCovered { get; set; }
    }
}
