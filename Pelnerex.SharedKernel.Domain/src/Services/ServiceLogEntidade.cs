/*
 * Write service for LogEntidade audit rows, built on the generic create, update and delete
 * service. Its constructor hands itself to the validator.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.SharedKernel.Domain.Services
{
    public class ServiceLogEntidade : ServiceCrud<LogEntidade>
    {
        public ServiceLogEntidade(IHelperRepository helperRepository, ValidatorLogEntidade validator, AppSettings appSettings, ITokenProvider tokenProvider)
            : base(helperRepository, validator, appSettings, tokenProvider)
        {
            // Set only after the base constructor has resolved the token and connection; until
            // then the validator's Service is null.
            validator.Service = this;
        }
    }
}
