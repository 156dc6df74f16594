/*
 * Ties the generic ServiceQuery base to the AgendaProfissional entity and adds no members of its
 * own beyond a constructor.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceAgendaProfissional : ServiceQuery<AgendaProfissional>
    {
        /// <summary>
        /// Hands all three dependencies unchanged to the base constructor and keeps no fields of
        /// its own.
        /// </summary>
        public ServiceAgendaProfissional(
        IHelperRepository helperRepository,
        AppSettings appSettings, ITokenProvider tokenProvider) : base(helperRepository, appSettings, tokenProvider)
        {
        }
    }
}
