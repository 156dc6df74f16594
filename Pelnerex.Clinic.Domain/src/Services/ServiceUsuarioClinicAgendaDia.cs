/*
 * Binds the shared ServiceQuery base to the UsuarioClinicAgendaDia entity, so whatever that base
 * offers works on this type. The class adds no members of its own.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceUsuarioClinicAgendaDia : ServiceQuery<UsuarioClinicAgendaDia>
    {
        /// <summary>
        /// Hands all three dependencies unchanged, in the same order, to the base constructor. The
        /// body does no setup of its own.
        /// </summary>
        public ServiceUsuarioClinicAgendaDia(IHelperRepository helperRepository,
                                             AppSettings appSettings,
                                             ITokenProvider tokenProvider)
                                          : base(helperRepository, appSettings, tokenProvider)
        {
        }
    }
}
