/*
 * Wraps the gender label as a string inside an object.
 */
namespace Pelnerex.LorlaTec.Dominio.Dto.FaceRecognition.Aws
{
    public class GenderValue
    {
        public string Value { get; set; }
    }
}
