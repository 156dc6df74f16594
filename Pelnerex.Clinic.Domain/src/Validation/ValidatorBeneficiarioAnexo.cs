/*
 * Validator for BeneficiarioAnexo that adds no rules and relies entirely on the inherited
 * Validator checks.
 */
using Pelnerex.Clinic.Domain.Model.Dtos;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorBeneficiarioAnexo : Validator<BeneficiarioAnexo>
    {
        public ServiceBeneficiarioAnexo Service { get; set; }
    }
}
