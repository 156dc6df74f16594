/*
 * Validator for AtendimentoSecaoProntuario that adds no rules of its own and runs the inherited
 * Validator checks unchanged.
 */
using Pelnerex.Clinic.Domain.Model.Dtos;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorAtendimentoSecaoProntuario : Validator<AtendimentoSecaoProntuario>
    {
        public ServiceAtendimentoSecaoProntuario Service { get; set; }
    }
}
