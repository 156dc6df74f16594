/*
 * Carries one detected face's attributes as nested objects and lists, and adds three helpers that
 * test Smile and Pose after a null check, so callers can query a partly filled object without
 * guarding against missing parts themselves.
 */
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.Dto.FaceRecognition.Aws
{
    public class FaceDetail
    {
        public BoundingBox BoundingBox { get; set; }
        public AgeRange AgeRange { get; set; }
        public Smile Smile { get; set; }
        public Eyeglasses Eyeglasses { get; set; }
        public Sunglasses Sunglasses { get; set; }
        public Gender Gender { get; set; }
        public Beard Beard { get; set; }
        public Mustache Mustache { get; set; }
        public EyesOpen EyesOpen { get; set; }
        public MouthOpen MouthOpen { get; set; }
        public List<Emotion> Emotions { get; set; }
        public List<Landmark> Landmarks { get; set; }
        public Pose Pose { get; set; }
        public Quality Quality { get; set; }
        public double Confidence { get; set; }
        public FaceOccluded FaceOccluded { get; set; }
        public EyeDirection EyeDirection { get; set; }

        /// <summary>
        /// False when Smile is missing, otherwise its Value; Confidence is ignored.
        /// </summary>
        public bool IsSmiling()
        {
            return Smile != null && Smile.Value;
        }

        /// <summary>
        /// Strict comparison: Yaw 25 gives true, exactly 20 or a null Pose gives false.
        /// </summary>
        public bool IsFacingLeft()
        {
            return Pose != null && Pose.Yaw > 20;
        }

        /// <summary>
        /// Mirror test: Yaw -25 gives true, exactly -20 gives false.
        /// </summary>
        public bool IsFacingRight()
        {
            return Pose != null && Pose.Yaw < -20;
        }
    }
}
