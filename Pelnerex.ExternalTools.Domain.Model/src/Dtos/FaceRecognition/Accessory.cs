using System;

namespace Pelnerex.ExternalTools.Domain.Model.Dtos.FaceRecognition
{
    /// <summary>
    /// Classe de acessorios
    /// </summary>
    public class Accessory
    {
        /// <summary>
        /// Tipo do acessório
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Nível de confidência
        /// </summary>
        public decimal? Confidence { get; set; }
    }
}
