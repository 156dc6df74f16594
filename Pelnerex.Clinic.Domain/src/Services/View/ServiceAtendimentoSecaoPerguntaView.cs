/*
 * Exposes AtendimentoSecaoPerguntaView, a type from the Model.View namespace, through the generic
 * ServiceQuery base. Apart from its constructor the class is empty, so every operation it has
 * comes from that base.
 */
using Pelnerex.Clinic.Domain.Model.View;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;

namespace Pelnerex.Clinic.Domain.Services.View
{
    public class ServiceAtendimentoSecaoPerguntaView : ServiceQuery<AtendimentoSecaoPerguntaView>
    {
        /// <summary>
        /// The base constructor receives the three dependencies exactly as injected. The empty body
        /// adds no state.
        /// </summary>
        public ServiceAtendimentoSecaoPerguntaView(IHelperRepository helperRepository,
                                                   AppSettings appSettings,
                                                   ITokenProvider tokenProvider)
                                                   : base(helperRepository, appSettings, tokenProvider)
        { }
    }
}
