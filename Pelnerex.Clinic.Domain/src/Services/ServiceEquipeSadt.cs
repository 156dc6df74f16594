/*
 * Plain CRUD service for EquipeSadt. It takes the generic Validator<EquipeSadt>, sets no
 * back-reference on it, and only forwards its dependencies to the base constructor.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceEquipeSadt : ServiceCrud<EquipeSadt>
    {
        public ServiceEquipeSadt(IHelperRepository helperRepository, Validator<EquipeSadt> validator, AppSettings appSettings, ITokenProvider tokenProvider) : base(helperRepository, validator, appSettings, tokenProvider)
        {
        }

    }
}
