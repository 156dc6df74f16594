/*
 * Provides create, read, update and delete operations for PlanoAuth records, plus a query for the
 * plans of one app that are still in force today. The constructor hands the validator this service
 * and the two contract services so that validation can query them.
 */
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.Auth.Domain.Services
{
    public class ServicePlanoAuth : ServiceCrud<PlanoAuth>
    {


        #region Properties



        #endregion

        #region Constructors

        public ServicePlanoAuth(IHelperRepository helperRepository, ValidatorPlanoAuth validator, AppSettings appSettings, ITokenProvider tokenProvider, ServiceContratoAuth serviceContratoAuth, ServiceContratoHistoricoAuth serviceContratoHistoricoAuth) : base(helperRepository, validator, appSettings, tokenProvider)
        {
            validator.Service = this;
            validator.ServiceContratoAuth = serviceContratoAuth;
            validator.ServiceContratoHistoricoAuth = serviceContratoHistoricoAuth;
        }

        #endregion

        #region Methods

        public async Task<System.Collections.Generic.IList<PlanoAuth>> GetPlanosPorApp(long appAuthId)
        {
            // A plan is kept when it has no deactivation date or that date falls after today. Only
            // calendar dates are compared, so a plan deactivated today is dropped, while one dated
            // tomorrow at 00:01 is kept.
            var filtered = await this.GetAll(x => x.AppAuth.Id == appAuthId && (x.DataDesativacao == null || x.DataDesativacao.Value.Date > System.DateTime.Now.Date));
            return filtered;
        }


        #endregion
    }
}
