/*
 * Plain data carriers for face detection and face comparison results, plus a generic entity base
 * that carries an id. A detection response wraps a list of face details. A comparison response
 * holds the source face, the faces that matched and the faces that did not. The smaller types
 * group geometry (bounding box, pose, eye direction), an age range, and yes/no attributes that
 * each come with a confidence. Nothing here validates or computes anything; the values are
 * whatever the code mapping the service output assigns.
 */
using System;
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.Dto.FaceRecognition.Aws
{
    public class DetectFacesResponse
    {
        /// <summary>
        /// Starts with an empty list, so a response with no faces enumerates as empty rather than
        /// null.
        /// </summary>
        public DetectFacesResponse()
        {
            FacesDetail = new List<FaceDetail>();
        }

        /// <summary>
        /// Runs the parameterless constructor first, then replaces its empty list with the
        /// argument; passing null leaves FacesDetail null.
        /// </summary>
        public DetectFacesResponse(List<FaceDetail> facesDetail) : this()
        {
            this.FacesDetail = facesDetail;
        }

        public List<FaceDetail> FacesDetail { get; set; }
    }

    public class CompareFacesResponse
    {
        /// <summary>
        /// Both lists start empty, while SourceImageFace stays null until it is assigned.
        /// </summary>
        public CompareFacesResponse()
        {
            FaceMatches = new List<FaceMatch>();
            UnmatchedFaces = new List<ComparedFace>();
        }

        public SourceImageFace SourceImageFace { get; set; }
        public List<FaceMatch> FaceMatches { get; set; }
        public List<ComparedFace> UnmatchedFaces { get; set; }
    }

    public abstract class Entity<TId>
    {
        public TId Id { get; set; }
    }

    public class EntityBase : Entity<long>
    {
        /// <summary>
        /// Each default reads the local clock separately when the object is built, so the two
        /// values can differ by a few ticks.
        /// </summary>
        public DateTime DataInclusao { get; set; } = DateTime.Now;
        public DateTime DataAlteracao { get; set; } = DateTime.Now;
    }

    public class Face
    {
        public BoundingBox BoundingBox { get; set; }
        public double Confidence { get; set; }
        /// <summary>
        /// Emotions and Landmarks are not initialized here, so they stay null unless the mapping
        /// code assigns them.
        /// </summary>
        public List<Emotion> Emotions { get; set; }
        public List<Landmark> Landmarks { get; set; }
        public Pose Pose { get; set; }
        public Quality Quality { get; set; }
    }

    public class EyeDirection
    {
        public double Yaw { get; set; }
        public double Pitch { get; set; }
        public double Confidence { get; set; }
    }

    public class Emotion
    {
        public EmotionType Type { get; set; }
        public double Confidence { get; set; }
    }

    public class EmotionType
    {
        public string Value { get; set; }
    }

    public class Pose
    {
        public double Roll { get; set; }
        public double Yaw { get; set; }
        public double Pitch { get; set; }
    }

    public class BoundingBox
    {
        public float Width { get; set; }
        public float Height { get; set; }
        public float Left { get; set; }
        public float Top { get; set; }

    }

    public class AgeRange
    {
        public int Low { get; set; }
        public int High { get; set; }
    }

    public class Smile
    {
        public bool Value { get; set; }
        public double Confidence { get; set; }
    }

    public class Eyeglasses
    {
        public bool Value { get; set; }
        public double Confidence { get; set; }
    }

    public class Sunglasses
    {
        public bool Value { get; set; }
        public double Confidence { get; set; }
    }

    public class Gender
    {
        public string Value { get; set; }
        public double Confidence { get; set; }
    }

    public class Beard
    {
        public bool Value { get; set; }
        public double Confidence { get; set; }
    }

    public class Mustache
    {
        public bool Value { get; set; }
        public double Confidence { get; set; }
    }

    public class EyesOpen
    {
        public bool Value { get; set; }
        public double Confidence { get; set; }
    }

    public class MouthOpen
    {
        public bool Value { get; set; }
        public double Confidence { get; set; }
    }

    public class ComparedFace
    {
        public BoundingBox BoundingBox { get; set; }
        /// <summary>
        /// Confidence is a float here but a double in Face, so copying between the two types needs
        /// a conversion.
        /// </summary>
        public float Confidence { get; set; }
        public List<Emotion> Emotions { get; set; }
        public List<Landmark> Landmarks { get; set; }
        public Pose Pose { get; set; }
        public Quality Quality { get; set; }
        public Smile Smile { get; set; }
    }
}
