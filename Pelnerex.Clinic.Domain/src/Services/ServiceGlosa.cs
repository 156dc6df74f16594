/*
 * CRUD service for Glosa that adds nothing to ServiceCrud beyond linking its validator to this
 * instance.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using System.Diagnostics.CodeAnalysis;

namespace Pelnerex.Clinic.Domain.Services;

[ExcludeFromCodeCoverage]
public class ServiceGlosa : ServiceCrud<Glosa>
{

    public ServiceGlosa(IHelperRepository helperRepository, ValidatorGlosa validator, AppSettings appSettings, ITokenProvider tokenProvider) : base(helperRepository, validator, appSettings, tokenProvider)
    {
        // Gives the validator a reference to this service.
        validator.Service = this;
    }
}
