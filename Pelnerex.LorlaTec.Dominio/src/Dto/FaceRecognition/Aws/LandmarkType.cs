/*
 * Wraps a landmark's type name as a plain string value.
 */
namespace Pelnerex.LorlaTec.Dominio.Dto.FaceRecognition.Aws
{
    public class LandmarkType
    {
        public string Value { get; set; }
    }
}
