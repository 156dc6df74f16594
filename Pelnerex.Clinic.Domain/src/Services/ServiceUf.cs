/*
 * Provides create, read, update and delete handling for Uf entities through the ServiceCrud base.
 * It adds one read that returns every Uf row as a list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Providers;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceUf : ServiceCrud<Uf>
    {
        public ServiceUf(IHelperRepository helperRepository,
                         ValidatorUf validator,
                         AppSettings appSettings,
                         ITokenProvider tokenProvider) : base(helperRepository, validator, appSettings, tokenProvider)
        {
            // Gives the validator a reference to this instance, set after the base constructor has
            // run.
            validator.Service = this;
        }

        public async Task<List<Uf>> GetAll()
        {
            using ISessionRepository session = HelperRepository.OpenSession(Connection);
            // Reads through a session opened on the inherited Connection. ToList copies the rows
            // into a list before the using declaration disposes the session.
            var retorno = await session.GetQueryRepository<Uf>().GetAll();
            return retorno.ToList();
        }
    }
}
