/*
 * Represents a person inside a CognitiveGroup, with a name, optional user data, a PersonId and the
 * ids of the person's persisted faces. The two-argument constructor sets only Name and UserData
 * and leaves the group and ids empty.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System.Collections.Generic;

namespace Pelnerex.ExternalTools.Domain.Model.Entities
{
    public class CognitivePerson : EntityBaseToken, IAggregateRoot
    {
        public CognitivePerson() { }

        /// <summary>
        /// Construtor para ser utilizado para comparação
        /// </summary>
        public CognitivePerson(string name, string userData)
        {
            Name = name;
            UserData = userData;
        }

        [Obrigatorio]
        public CognitiveGroup CognitiveGroup { get; set; }

        [TamanhoString(100)]
        public string PersonId { get; set; }

        [Obrigatorio]
        [TamanhoString(100)]
        public string Name { get; set; }

        [TamanhoString(100)]
        public string UserData { get; set; }

        /// <summary>
        /// Neither constructor initializes PersistedFaceIds, so it stays null until it is assigned.
        /// </summary>
        public List<string>  PersistedFaceIds { get; set; }
    }
}
