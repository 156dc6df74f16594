/*
 * Lists the ProfissionalCbo records tied to one professional, opening a repository session for
 * each call and filtering on the related Profissional's id.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceProfissionalCbo : ServiceQuery<ProfissionalCbo>
    {
        public ServiceProfissionalCbo(IHelperRepository helperRepository, AppSettings appSettings, ITokenProvider tokenProvider) : base(helperRepository, appSettings, tokenProvider)
        {
        }

        public async Task<IList<ProfissionalCbo>> GetCbos(long profissionalId)
        {
            using ISessionRepository sessionRepository = HelperRepository.OpenSession(Connection);
            IQueryRepository<ProfissionalCbo> queryRepository = sessionRepository.GetQueryRepository<ProfissionalCbo>();
            // Only composes the filter on the IQueryable; the matching runs when List receives it
            // below.
            IQueryable<ProfissionalCbo> query = queryRepository.Query.Where(x => x.Profissional.Id == profissionalId);
            // Awaiting inside the using block keeps the session open until the list is produced.
            return await queryRepository.List(query);
        }
    }
}
