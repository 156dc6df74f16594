/*
 * Makes ProcedimentoSolicitado entities available through the shared ServiceQuery base and adds no
 * behaviour of its own.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceProcedimentoSolicitado : ServiceQuery<ProcedimentoSolicitado>
    {
        /// <summary>
        /// Hands all three dependencies unchanged to the base constructor and does nothing more.
        /// </summary>
        public ServiceProcedimentoSolicitado(IHelperRepository helperRepository, AppSettings appSettings,
            ITokenProvider tokenProvider) : base(helperRepository, appSettings, tokenProvider)
        {
        }
    }
}
