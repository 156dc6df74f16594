/*
 * Validates Glosa entities with the inherited rules only; it exposes a ServiceGlosa property and
 * adds no checks.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorGlosa : Validator<Glosa>
    {
        public ServiceGlosa Service { get; set; }
    }
}
