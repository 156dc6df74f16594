/*
 * Mustache presence flag paired with the confidence reported for it.
 */
namespace Pelnerex.LorlaTec.Dominio.Dto.FaceRecognition.Aws
{
    public class Mustache
    {
        public bool Value { get; set; }
        public double Confidence { get; set; }
    }
}
