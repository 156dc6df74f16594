/*
 * Detection request: an identifier and base64 image go in, and the typed response, its JSON text,
 * File and a linked RecognitionFace are kept alongside.
 */
namespace Pelnerex.LorlaTec.Dominio.Dto.FaceRecognition.Aws
{
    public class RecognitionFaceDetect : RecognitionBase
    {
        public RecognitionFaceDetect()
        {
            
        }

        /// <summary>
        /// Sets only Identifier and ImageBase64; neither string is checked.
        /// </summary>
        public RecognitionFaceDetect(string identifier, string imageBase64) : this()
        {
            Identifier = identifier;
            ImageBase64 = imageBase64;
        }

        public RecognitionFace RecognitionFace { get; set; }
        public string Identifier { get; set; }
        public string File { get; set; }
        public DetectFacesResponse DetectFacesResponse { get; set; }
        public string DetectFacesResponseJson { get; set; }
        public string ImageBase64 { get; set; }
    }
}
