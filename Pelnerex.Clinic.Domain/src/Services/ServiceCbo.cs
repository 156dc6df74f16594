using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceCbo : ServiceCrud<Cbo>
    {
        public ServiceCbo(IHelperRepository helperRepository, ValidatorCbo validator, AppSettings appSettings, ITokenProvider tokenProvider) : base(helperRepository, validator, appSettings, tokenProvider)
        {
            validator.Service = this;
        }

        /// <summary>
        /// Loads every Cbo into memory with no filter or paging. The session is disposed only after
        /// the list is built.
        /// </summary>
        public async Task<List<Cbo>> GetAll()
        {
            using (var session = HelperRepository.OpenSession(Connection))
            {
                return (await session.GetQueryRepository<Cbo>().GetAll()).ToList();
            }
        }

    }
}
