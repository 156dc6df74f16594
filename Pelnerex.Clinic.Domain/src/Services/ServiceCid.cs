using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Services
{
    /// <summary>
    /// This service has only the generic CRUD operations. The validator is linked to it so that its
    /// rules can query disease codes.
    /// </summary>
    public class ServiceCid : ServiceCrud<Cid>
    {
        public ServiceCid(IHelperRepository helperRepository, ValidatorCid validator, AppSettings appSettings, ITokenProvider tokenProvider) : base(helperRepository, validator, appSettings, tokenProvider)
        {
            validator.Service = this;
        }
    }
}
