/*
 * Comparison request wrapping a detection request and a decimal similarity threshold, with slots
 * for the typed comparison response and its raw JSON text.
 */
namespace Pelnerex.LorlaTec.Dominio.Dto.FaceRecognition.Aws
{
    public class RecognitionFaceCompare : RecognitionBase
    {
        public RecognitionFaceCompare()
        {
            
        }
        /// <summary>
        /// Keeps the detection object itself, not a copy; both response fields stay null until
        /// assigned.
        /// </summary>
        public RecognitionFaceCompare(RecognitionFaceDetect recognitionFaceDetect, decimal similarityThreshold) : this()
        {
            RecognitionFaceDetect = recognitionFaceDetect;
            SimilarityThreshold = similarityThreshold;
        }

        public RecognitionFaceDetect RecognitionFaceDetect { get; set; }
        public decimal SimilarityThreshold { get; set;}
        public CompareFacesResponse CompareFacesResponse { get; set; }
        public string CompareFacesResponseJson { get; set; }
    }
}
