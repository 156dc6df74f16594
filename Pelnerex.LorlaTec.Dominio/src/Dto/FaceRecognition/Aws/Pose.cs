namespace Pelnerex.LorlaTec.Dominio.Dto.FaceRecognition.Aws
{
    public class Pose
    {
        public double Roll { get; set; } // Inclinação lateral da cabeça
        /// <summary>
        /// FaceDetail reads a positive Yaw above 20 as facing left and a negative Yaw below -20 as
        /// facing right.
        /// </summary>
        public double Yaw { get; set; } // Rotação horizontal da cabeça
        public double Pitch { get; set; } // Inclinação vertical da cabeça
    }
}
