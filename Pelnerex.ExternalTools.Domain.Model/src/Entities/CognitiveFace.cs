/*
 * Holds one stored face of a CognitivePerson. The full constructor copies the person, the
 * persisted face id and the optional user data and Base64 image as given; the parameterless
 * constructor leaves every property at its default.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.ExternalTools.Domain.Model.Entities
{
    public class CognitiveFace : EntityBaseToken, IAggregateRoot
    {
        public CognitiveFace() { }

        /// <summary>
        /// userData and imageBase64 default to null, so a face can be recorded with only its person
        /// and persisted face id.
        /// </summary>
        public CognitiveFace(CognitivePerson cognitivePerson, string persistedFaceId, string userData = null, string imageBase64 = null)
        {
            CognitivePerson = cognitivePerson;
            PersistedFaceId = persistedFaceId;
            UserData = userData;
            ImageBase64 = imageBase64;
        }

        [Obrigatorio]
        public CognitivePerson CognitivePerson { get; set; }

        [TamanhoString(100)]
        public string PersistedFaceId { get; set; }

        [TamanhoString(100)]
        public string UserData { get; set; }

        public string ImageBase64 { get; set; }
    }
}
