/*
 * Provides create, read, update and delete operations for Conta entities through the shared
 * ServiceCrud base. While it is being built, the service passes a reference to itself to its
 * validator.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceConta : ServiceCrud<Conta>
    {
        public ServiceConta(IHelperRepository helperRepository,
                                       ValidatorConta validator,
                                       AppSettings appSettings,
                                       ITokenProvider tokenProvider
                                      ) : base(helperRepository, validator, appSettings, tokenProvider) 
        {
            // The validator keeps this reference to the service that owns it.
            validator.Service = this;
        }
    }
}
