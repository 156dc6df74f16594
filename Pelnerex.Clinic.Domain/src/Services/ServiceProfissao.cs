/*
 * CRUD service for Profissao entities, built on ServiceCrud, whose only addition is linking its
 * validator back to it.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceProfissao : ServiceCrud<Profissao>
    {
        public ServiceProfissao(
            IHelperRepository helperRepository,
            ValidatorProfissao validator,
            AppSettings appSettings,
            ITokenProvider tokenProvider
            ) : base(helperRepository, validator, appSettings, tokenProvider)
        {
            // Gives the validator a reference to this service before any validation runs through
            // it.
            validator.Service = this;
        }
    }
}
