/*
 * Face located in the source image: its box and detection confidence.
 */
namespace Pelnerex.LorlaTec.Dominio.Dto.FaceRecognition.Aws
{
    public class SourceImageFace
    {
        public BoundingBox BoundingBox { get; set; }
        public double Confidence { get; set; }
    }
}
