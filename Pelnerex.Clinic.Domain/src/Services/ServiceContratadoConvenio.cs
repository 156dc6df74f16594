/*
 * Provides create, read, update and delete operations for ContratadoConvenio link rows through
 * ServiceCrud. It also lists the Convenio entities linked to a given Contratado by querying the
 * link table on the inherited connection and keeping only the Convenio side of each link.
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
    public class ServiceContratadoConvenio : ServiceCrud<ContratadoConvenio>
    {
        public ServiceContratadoConvenio(IHelperRepository helperRepository,
                                       ValidatorContratadoConvenio validator,
                                       AppSettings appSettings,
                                       ITokenProvider tokenProvider
                                      ) :base(helperRepository, validator, appSettings, tokenProvider) 
        {
            validator.Service = this;
        }
        public async Task<IEnumerable<Convenio>> GetConveniosByContratadoId(long contratadoId)
        {
            using var session = HelperRepository.OpenSession(Connection);

            var retorno = session.GetQueryRepository<ContratadoConvenio>();

            // Filters links by contratado id, orders them by convenio name and projects each link
            // to its Convenio. With no matching links, the result is an empty sequence.
            var query = retorno.Query.Where(x => x.Contratado.Id == contratadoId)
                .OrderBy(x => x.Convenio.Nome)
                .Select(x => x.Convenio);

            // Distinct runs in memory on the listed results and drops repeated Convenio entries,
            // as judged by Convenio's equality.
            return (await retorno.List(query)).Distinct();
        }
    }
}
