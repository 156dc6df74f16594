/*
 * Service for Prestador users. It adds no members of its own and inherits all behavior from
 * ServiceUsuarioClinic.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Auth.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServicePrestador : ServiceUsuarioClinic<Prestador>
    {
        /// <summary>
        /// Arguments reach the base in a different order than they are declared: helper, user auth,
        /// contract auth, validator, settings, token provider, then profile auth.
        /// </summary>
        public ServicePrestador(
            IHelperRepository helperRepository,
            AppSettings appSettings,
            ServiceUsuarioAuth serviceUsuarioAuth,
            ServiceContratoAuth serviceContratoAuth,
            ServiceUsuarioPerfilAuth serviceUsuarioPerfilAuth,
            ValidatorPrestador validator,
            ITokenProvider tokenProvider) : base(helperRepository, serviceUsuarioAuth, serviceContratoAuth, validator, appSettings, tokenProvider, serviceUsuarioPerfilAuth)
        {
        }
    }
}
