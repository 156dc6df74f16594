/*
 * Specializes the shared ServiceQuery base for BeneficiarioRelacionamento entities and adds no
 * members or behavior of its own.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceBeneficiarioRelacionamento : ServiceQuery<BeneficiarioRelacionamento>
    {
        /// <summary>
        /// Passes the repository helper, settings and token provider unchanged to the base
        /// constructor, and the body does nothing else.
        /// </summary>
        public ServiceBeneficiarioRelacionamento(IHelperRepository helperRepository, AppSettings appSettings, ITokenProvider tokenProvider) : base
        (helperRepository, appSettings, tokenProvider)
        {
        }
    }
}
