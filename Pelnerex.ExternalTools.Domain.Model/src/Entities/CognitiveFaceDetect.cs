/*
 * Keeps an image as Base64 next to the face-detection result, which is stored as a JSON string in
 * FaceDetectJson and read back as FaceDetect objects on demand.
 */
using System.Collections.Generic;
using Pelnerex.ExternalTools.Domain.Model.Dtos.FaceRecognition;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.ExternalTools.Domain.Model.Entities
{
    public class CognitiveFaceDetect : EntityBaseToken, IAggregateRoot
    {
        public CognitiveFaceDetect() { }

        public CognitiveFaceDetect(string imageBase64)
        {
            ImageBase64 = imageBase64;
        }

        [TamanhoString(5000)]
        public string FaceDetectJson { get; set; }

        /// <summary>
        /// Deserializes FaceDetectJson on every call, so the list is rebuilt each time and changes
        /// made to it are not written back into FaceDetectJson.
        /// </summary>
        public List<FaceDetect> GetFaces()
        {
            return TextJsonHelper.ToObject<List<FaceDetect>>(FaceDetectJson);
        }

        public string ImageBase64 { get; set; }

        /// <summary>
        /// Returns a fixed comma-separated list of four attribute names that does not depend on any
        /// instance state.
        /// </summary>
        public string ReturnFaceAttributes()
        {
            return "smile,headPose,emotion,accessories";
        }
    }
}
