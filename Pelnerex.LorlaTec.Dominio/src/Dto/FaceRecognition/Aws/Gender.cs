/*
 * Gender estimate: a wrapped GenderValue string plus its confidence score.
 */
namespace Pelnerex.LorlaTec.Dominio.Dto.FaceRecognition.Aws
{
    public class Gender
    {
        public GenderValue Value { get; set; }
        public double Confidence { get; set; }
    }
}
