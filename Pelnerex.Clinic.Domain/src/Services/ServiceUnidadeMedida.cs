/*
 * Handles UnidadeMedida entities using only the inherited ServiceCrud members and adds no
 * operations of its own. The constructor passes its dependencies to the base and sets this
 * instance as the validator's Service.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Providers;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceUnidadeMedida : ServiceCrud<UnidadeMedida>
    {
        public ServiceUnidadeMedida(IHelperRepository helperRepository,
                                   ValidatorUnidadeMedida validator,
                                   AppSettings appSettings,
                                   ITokenProvider tokenProvider) : base(helperRepository, validator, appSettings, tokenProvider)
        {
            validator.Service = this;
        }
    }
}
