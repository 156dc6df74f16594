/*
 * Validator for Cid with no extra rules beyond the inherited checks.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorCid : Validator<Cid>
    {
        public ServiceCid Service { get; set; }
    }
}
