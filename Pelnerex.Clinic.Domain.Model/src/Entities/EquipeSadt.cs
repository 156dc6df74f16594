/*
 * Records one participant on an executed procedure: the professional, the participation degree and
 * the Cbo entry, all required.
 */
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class EquipeSadt : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        public ProcedimentoExecutado ProcedimentoExecutado { get; set; }

        [Obrigatorio]
        public GrauParticipacao GrauParticipacao { get; set; }

        [Obrigatorio]
        public Profissional Profissional { get; set; }

        [Obrigatorio]
        public Cbo Cbo { get; set; }
    }
}
