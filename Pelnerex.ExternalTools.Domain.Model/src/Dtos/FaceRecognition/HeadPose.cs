namespace Pelnerex.ExternalTools.Domain.Model.Dtos.FaceRecognition
{
    /// <summary>
    /// Classe de posição da cabeça
    /// </summary>
    public class HeadPose
    {
        /// <summary>
        /// Informações da face pelo lado
        /// </summary>
        public decimal? Roll { get; set; }

        /// <summary>
        /// Informações da face para esquerda / Direita
        /// </summary>
        public decimal? Yaw { get; set; }

        /// <summary>
        /// Informações da face para cima / Baixo
        /// </summary>
        public decimal? Pitch { get; set; }
    }
}
