/*
 * Binds the shared ServiceQuery base to the UsuarioClinicContato entity. The class declares
 * nothing beyond a constructor, so its behavior is exactly that of the base for this type.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceUsuarioClinicContato : ServiceQuery<UsuarioClinicContato>
    {
        /// <summary>
        /// Forwards the helper repository, settings and token provider as given to the base
        /// constructor. The body adds nothing.
        /// </summary>
        public ServiceUsuarioClinicContato(IHelperRepository helperRepository,
                                          AppSettings appSettings,
                                          ITokenProvider tokenProvider)
                                          : base(helperRepository, appSettings, tokenProvider)
        {
        }
    }
}
