/*
 * Pairs a similarity score with the matched Face it belongs to.
 */
namespace Pelnerex.LorlaTec.Dominio.Dto.FaceRecognition.Aws
{
    public class FaceMatch
    {
        public double Similarity { get; set; }
        public Face Face { get; set; }
    }
}
