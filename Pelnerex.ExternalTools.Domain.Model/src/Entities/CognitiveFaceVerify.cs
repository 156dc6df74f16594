/*
 * Records a comparison of two face ids against a threshold. Setting Confidence also recomputes
 * IsIdentical as Confidence >= ConfidenceBase, so the threshold must be set first. With the
 * default 0.5, a Confidence of 0.5 gives true and 0.49 gives false.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.ExternalTools.Domain.Model.Entities
{
    public class CognitiveFaceVerify : EntityBaseToken, IAggregateRoot
    {
        public decimal ConfidenceBase { get; set; } = 0.5M;

        private decimal _confidence;

        public CognitiveFaceVerify() { }

        public CognitiveFaceVerify(decimal confidenceBase, string faceId1, string faceId2)
        {
            ConfidenceBase = confidenceBase;
            FaceId1 = faceId1;
            FaceId2 = faceId2;
        }

        [TamanhoString(100)]
        public string FaceId1 { get; set; }

        [TamanhoString(100)]
        public string FaceId2 { get; set; }

        [TamanhoString(100)]
        public string PersonId { get; set; }

        public bool IsIdentical { get; set; }

        public decimal Confidence
        {
            get => _confidence;
            set
            {
                _confidence = value;
                // IsIdentical is recomputed only here, so a later change to ConfidenceBase does
                // not update it.
                IsIdentical = _confidence >= ConfidenceBase;
            }
        }
    }
}
