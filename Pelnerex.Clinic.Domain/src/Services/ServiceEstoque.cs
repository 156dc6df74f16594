/*
 * Stock service that uses the generic CRUD base unchanged, with its ValidatorEstoque wired back to
 * it.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceEstoque : ServiceCrud<Estoque>
    {
        public ServiceEstoque(IHelperRepository helperRepository, ValidatorEstoque validator, AppSettings appSettings, ITokenProvider tokenProvider) : base(helperRepository, validator, appSettings, tokenProvider)
        {
            // This runs after the base constructor, so the validator receives this instance as its
            // Service.
            validator.Service = this;
        }
    }
}
