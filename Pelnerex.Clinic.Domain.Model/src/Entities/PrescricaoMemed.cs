/*
 * Stores a prescription received from Memed for one Atendimento: its Memed id and the prescription
 * as JSON text, all required.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class PrescricaoMemed : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        public long IdMemed { get; set; }

        [Obrigatorio]
        public string JsonPrescricao { get; set; }

        [Obrigatorio]
        public Atendimento Atendimento { get; set; }
    }
}
