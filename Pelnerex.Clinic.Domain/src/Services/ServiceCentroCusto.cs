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
    /// This service has only the generic CRUD operations. Its rules live in ValidatorCentroCusto,
    /// which gets this service so that its checks can run queries.
    /// </summary>
    public class ServiceCentroCusto : ServiceCrud<CentroCusto>
    {
        public ServiceCentroCusto(IHelperRepository helperRepository, ValidatorCentroCusto validator, AppSettings appSettings, ITokenProvider tokenProvider) : base(helperRepository, validator, appSettings, tokenProvider)
        {
            validator.Service = this;
        }


    }


}
