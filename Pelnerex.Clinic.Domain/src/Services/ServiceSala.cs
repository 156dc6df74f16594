/*
 * Sala records use the generic ServiceCrud behaviour unchanged. Only the Sala-specific validator
 * and the shared dependencies are wired in.
 */
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;
using ServiceSalaModel = Pelnerex.Clinic.Domain.Model.Entities.Sala;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;

namespace Pelnerex.Clinic.Domain.Services;

public class ServiceSala : ServiceCrud<ServiceSalaModel>
{
    #region Constructors

    public ServiceSala(IHelperRepository helperRepository, ValidatorSala validator, AppSettings appSettings, ITokenProvider tokenProvider) 
        : base(helperRepository, validator, appSettings, tokenProvider)
    {
        // The validator keeps a reference to this service instance.
        validator.Service = this;
    }

    #endregion
}
