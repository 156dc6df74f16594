/*
 * Validator for Traducao rows, given its ServiceTraducao by that service's constructor.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Services;

namespace Pelnerex.SharedKernel.Domain.Validation
{
    public class ValidatorTraducao : Validator<Traducao>
    {
        public ServiceTraducao Service { get; set; }
    }
}
