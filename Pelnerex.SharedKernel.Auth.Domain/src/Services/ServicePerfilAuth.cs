/*
 * Adds no query logic of its own: reads of PerfilAuth go through the inherited ServiceQuery
 * members.
 */
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;

namespace Pelnerex.SharedKernel.Auth.Domain.Services
{
    /// <summary>
    /// Read-only service for profiles, used by ServiceAuthOld.GetPerfil.
    /// </summary>
    public class ServicePerfilAuth : ServiceQuery<PerfilAuth>
    {
        /// <summary>
        /// Passes the repository helper, settings and token provider to the base unchanged; unlike
        /// the CRUD services, it takes no validator.
        /// </summary>
        public ServicePerfilAuth(IHelperRepository helperRepository, AppSettings appSettings, ITokenProvider tokenProvider)
            : base(helperRepository, appSettings, tokenProvider)
        {
        }
    }
}
