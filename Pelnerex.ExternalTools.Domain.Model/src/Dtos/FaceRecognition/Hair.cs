using System.Collections.Generic;

namespace Pelnerex.ExternalTools.Domain.Model.Dtos.FaceRecognition
{
    /// <summary>
    /// Classe de Hair (Cabelo)
    /// </summary>
    public class Hair
    {
        /// <summary>
        /// Informa se está careca
        /// </summary>
        public decimal? Bald { get; set; }

        /// <summary>
        /// Informa se está coberta, ou o cabelo está tão bagunçado que é impossível decidir sua cor
        /// </summary>
        public bool Invisible { get; set; }

        /// <summary>
        /// Informações da cor do cabelo
        /// </summary>
        public List<HairColor> HairColor { get; set; }
    }
}
