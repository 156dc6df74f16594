/*
 * Provides create, read, update and delete operations for ConselhoProfissional entities through
 * the shared ServiceCrud base. It also adds one read that returns every stored row, using a
 * session opened on the inherited connection.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceConselhoProfissional : ServiceCrud<ConselhoProfissional>
    {
        public ServiceConselhoProfissional(IHelperRepository  helperRepository,
                                       ValidatorConselhoProfissional validator,
                                       AppSettings appSettings,
                                       ITokenProvider tokenProvider
                                      ) :base(helperRepository, validator, appSettings, tokenProvider) 
        {
            // Gives the validator a reference back to this service while the service is being
            // built.
            validator.Service = this;
        }

        public async Task<List<ConselhoProfissional>> GetAll()
        {
            using var session = HelperRepository.OpenSession(Connection);

            var retorno = await session.GetQueryRepository<ConselhoProfissional>().GetAll();

            // ToList copies the rows while the session is still open, because the using
            // declaration disposes the session when the method returns.
            return retorno.ToList();
        }
    }
}
