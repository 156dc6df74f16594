/*
 * Serves ProducaoAtendimentoView from the Model.View namespace through the generic ServiceQuery
 * base. It declares nothing but a constructor, so any query behavior is inherited for that type.
 */
using Pelnerex.Clinic.Domain.Model.View;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;

namespace Pelnerex.Clinic.Domain.Services.View
{
    public class ServiceProducaoAtendimentoView : ServiceQuery<ProducaoAtendimentoView>
    {
        /// <summary>
        /// Passes the three injected dependencies straight to the base constructor, which runs
        /// before the empty body.
        /// </summary>
        public ServiceProducaoAtendimentoView(IHelperRepository helperRepository,
                                              AppSettings appSettings,
                                              ITokenProvider tokenProvider)
                                              : base(helperRepository, appSettings, tokenProvider)
        { }
    }
}
