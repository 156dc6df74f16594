/*
 * Validator for Estoque that adds no rules beyond the inherited checks.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorEstoque : Validator<Estoque>
    {
        public ServiceEstoque Service { get; set; }
    }
}
