/*
 * Lists the Contratado ids linked to the Secretaria whose user matches the caller's token, using
 * the session, connection and token supplied by the ServiceQuery base.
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
    public class ServiceContratadoSecretaria : ServiceQuery<ContratadoSecretaria>
    {
        public ServiceContratadoSecretaria(IHelperRepository helperRepository,
            AppSettings appSettings,
            ITokenProvider tokenProvider) : base(helperRepository, appSettings, tokenProvider)
        {
        }

        public async Task<IList<long>> GetContratadosBySecretariaAuthId()
        {
            // The session is disposed when this block ends, so the list must be awaited inside it.
            using (var session = HelperRepository.OpenSession(Connection))
            {
                var repoQuery = session.GetQueryRepository<ContratadoSecretaria>();

                // The filter and projection only build the query; nothing runs until List executes
                // it.
                var queryContratados = repoQuery.Query.Where(x => x.Secretaria.UsuarioId == Token.UsuarioAuthId)
                                                      .Select(x => x.Contratado.Id);

                return await repoQuery.List(queryContratados);
            }
        }
    }
}
