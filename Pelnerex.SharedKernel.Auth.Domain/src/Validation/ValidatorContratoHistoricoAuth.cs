/*
 * Validates ContratoHistoricoAuth with only the base Validator rules and exposes a settable
 * ServiceContratoHistoricoAuth property.
 */
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.SharedKernel.Auth.Domain.Validation
{
    public class ValidatorContratoHistoricoAuth : Validator<ContratoHistoricoAuth>
    {

        public ServiceContratoHistoricoAuth Service { get; set; }
    }
}
