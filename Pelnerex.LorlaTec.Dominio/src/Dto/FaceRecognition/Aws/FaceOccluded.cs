/*
 * Flag and confidence score saying whether the detected face is occluded.
 */
namespace Pelnerex.LorlaTec.Dominio.Dto.FaceRecognition.Aws
{
    public class FaceOccluded
    {
        public bool Value { get; set; }
        public double Confidence { get; set; }
    }
}
