/*
 * Validates SolicitacaoAgendamento entities purely through the base Validator rules. It exposes a
 * settable ServiceSolicitacaoAgendamento property.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.Helpers;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorSolicitacaoAgendamento : Validator<SolicitacaoAgendamento>
    {
        public ServiceSolicitacaoAgendamento Service { get; set; }
    }
}
