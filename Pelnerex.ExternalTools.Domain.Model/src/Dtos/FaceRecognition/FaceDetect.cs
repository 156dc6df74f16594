namespace Pelnerex.ExternalTools.Domain.Model.Dtos.FaceRecognition
{
    /// <summary>
    /// Classe da face que foi detectada
    /// </summary>
    public class FaceDetect
    {
        /// <summary>
        /// ID da face que foi cadastrada
        /// </summary>
        public string FaceId { get; set; }

        /// <summary>
        /// Atributos da face
        /// </summary>
        public FaceAttributes FaceAttributes { get; set; }


        /// <summary>
        /// Informa se esta sorrindo
        /// </summary>
        /// <returns>Se esta sorrindo</returns>
        public bool IsSmiling()
        {
            if (FaceAttributes == null)
            {
                return false;
            }

            // A null Smile compares false, so a missing score means not smiling; the threshold is
            // strictly greater than 0.5.
            return FaceAttributes.Smile > 0.5M;
        }

        /// <summary>
        /// Informa se esta olhando para esquerda
        /// </summary>
        /// <returns>Se esta olhando para esquerda</returns>
        public bool IsFacingLeft()
        {
            // Yaw above +30 counts as facing left; exactly 30 or a null Yaw does not.
            var facingLimiter = 30;

            if (FaceAttributes?.HeadPose == null)
            {
                return false;
            }

            return FaceAttributes.HeadPose.Yaw > facingLimiter;
        }

        /// <summary>
        /// Informa se esta olhando para direita
        /// </summary>
        /// <returns>Se esta olhando para direita</returns>
        public bool IsFacingRight() 
        {
            // Yaw below -30 counts as facing right, mirroring IsFacingLeft; between -30 and 30
            // neither method is true.
            var facingLimiter = -30;

            if (FaceAttributes?.HeadPose == null)
            {
                return false;
            }

            return FaceAttributes.HeadPose.Yaw < facingLimiter;
        }
    }
}
