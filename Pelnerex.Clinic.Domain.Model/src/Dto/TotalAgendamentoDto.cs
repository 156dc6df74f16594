/*
 * One row of a count of appointments grouped by status.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Entities;

namespace Pelnerex.Clinic.Domain.Model.Dto
{
    public class TotalAgendamentoDto
    {
        public StatusAgendamento StatusAgendamento { get; set; }
        public int Total { get; set; }
    }
}
