/*
 * Face record holding identifier, file, detection response and base64 image, built either empty or
 * from a detection request.
 */
namespace Pelnerex.LorlaTec.Dominio.Dto.FaceRecognition.Aws
{
    public class RecognitionFace : RecognitionBase
    {
        public RecognitionFace()
        {
            
        }

        /// <summary>
        /// Copies Identifier, File and DetectFacesResponse only; ImageBase64 and the inherited auth
        /// fields stay unset, and a null argument throws NullReferenceException.
        /// </summary>
        public RecognitionFace(RecognitionFaceDetect recognitionFaceDetect)
        : this()
        {
            Identifier = recognitionFaceDetect.Identifier;
            File = recognitionFaceDetect.File;
            DetectFacesResponse = recognitionFaceDetect.DetectFacesResponse;
        }

        public string Identifier { get; set; }
        public string File { get; set; }
        public DetectFacesResponse DetectFacesResponse { get; set; }
        public string ImageBase64 { get; set; }
    }
}
