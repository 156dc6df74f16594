/*
 * Describes a group of persons identified by LargePersonGroupId, with a Name, optional user data
 * and a ContratoAuthId. RecognitionModel starts as "recognition_04" unless it is overwritten. It
 * derives from EntityBase, so it lacks the authentication fields of EntityBaseToken apart from its
 * own ContratoAuthId.
 */
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.ExternalTools.Domain.Model.Entities
{
    public class CognitiveGroup : EntityBase, IAggregateRoot
    {
        public long ContratoAuthId { get; set; }

        [Obrigatorio]
        [TamanhoString(100)]
        public string LargePersonGroupId { get; set; }

        [Obrigatorio]
        [TamanhoString(100)]
        public string Name { get; set; }

        [TamanhoString(100)]
        public string UserData { get; set; }

        [TamanhoString(100)]
        public string RecognitionModel { get; set; } = "recognition_04";

        public CognitiveGroup() { }
    }
}
