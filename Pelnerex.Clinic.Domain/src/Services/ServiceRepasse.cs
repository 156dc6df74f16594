/*
 * Repasse records are created, read, updated and deleted entirely through the inherited
 * ServiceCrud logic. This class only supplies the Repasse validator and the shared repository
 * helper, settings and token provider. The constructor also links the validator back to this
 * service, so the validator has a service to work through.
 */
using System.Linq.Expressions;
using System.Text.Json;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.ExternalTools.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Model.Enums;
using Pelnerex.SharedKernel.Auth.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Interfaces;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.OData;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Services;

public class ServiceRepasse : ServiceCrud<Repasse>
{
    #region Constructors

    public ServiceRepasse(IHelperRepository helperRepository, ValidatorRepasse validator, AppSettings appSettings, ITokenProvider tokenProvider) 
        : base(helperRepository, validator, appSettings, tokenProvider)
    {
        // The back-reference is set only after the base constructor has run. From then on the
        // validator points at this service rather than having no service.
        validator.Service = this;
    }

    #endregion
}
