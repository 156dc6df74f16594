/*
 * Validator for ContratadoConvenio with no extra rules. Unlike the other validators, it exposes
 * Service as a public field rather than a property.
 */
using Pelnerex.Clinic.Domain.Model.Dtos;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorContratadoConvenio : Validator<ContratadoConvenio>
    {
        public ServiceContratadoConvenio Service;
    }
}
