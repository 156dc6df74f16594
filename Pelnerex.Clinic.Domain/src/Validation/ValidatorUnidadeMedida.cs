/*
 * Validates UnidadeMedida entities purely through the base Validator rules. It exposes a settable
 * ServiceUnidadeMedida property.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorUnidadeMedida : Validator<UnidadeMedida>
    {
        public ServiceUnidadeMedida Service { get; set; }

    }
}
