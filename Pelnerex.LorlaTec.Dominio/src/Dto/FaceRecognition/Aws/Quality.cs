/*
 * Image quality scores for a face: brightness and sharpness as doubles.
 */
namespace Pelnerex.LorlaTec.Dominio.Dto.FaceRecognition.Aws
{
    public class Quality
    {
        public double Brightness { get; set; }
        public double Sharpness { get; set; }
    }
}
