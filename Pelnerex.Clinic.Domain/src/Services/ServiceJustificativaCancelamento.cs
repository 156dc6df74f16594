/*
 * CRUD service for JustificativaCancelamento that uses the generic
 * Validator<JustificativaCancelamento> and adds nothing to ServiceCrud.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;
using System.Diagnostics.CodeAnalysis;

namespace Pelnerex.Clinic.Domain.Services;

[ExcludeFromCodeCoverage]
public class ServiceJustificativaCancelamento : ServiceCrud<JustificativaCancelamento>
{
    /// <summary>
    /// Unlike the other services here, this constructor does not set validator.Service.
    /// </summary>
    public ServiceJustificativaCancelamento(IHelperRepository helperRepository, Validator<JustificativaCancelamento> validator, AppSettings appSettings, ITokenProvider tokenProvider) : base(helperRepository, validator, appSettings, tokenProvider)
    {
    }
}
