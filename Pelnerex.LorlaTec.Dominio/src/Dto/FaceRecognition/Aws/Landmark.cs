/*
 * One facial point: its LandmarkType wrapper and X, Y coordinates.
 */
namespace Pelnerex.LorlaTec.Dominio.Dto.FaceRecognition.Aws
{
    public class Landmark
    {
        public LandmarkType Type { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
    }
}
