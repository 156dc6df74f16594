/*
 * Read-model entity exposing only an optional StatusAgendamento on top of EntityBase.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;

namespace Pelnerex.Clinic.Domain.Model.View
{
    public class AgendaView : EntityBase
    {
        public Pelnerex.Clinic.Domain.Model.ValueObjects.StatusAgendamento? StatusAgendamento { get; set; }

    }
}
