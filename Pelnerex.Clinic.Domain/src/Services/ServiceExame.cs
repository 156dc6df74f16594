/*
 * Exam service whose validator holds the insurance and procedure services as well as this one. The
 * constructor injects all three into ValidatorExame and keeps a reference to it. SetConnection
 * then passes each token on to those two services as well, so every service the validator holds
 * shares this service's token.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceExame : ServiceCrud<Exame>
    {
        private readonly ValidatorExame _validatorExame;

        public ServiceExame(ServiceConvenio serviceConvenio, ServiceProcedimento serviceProcedimento, IHelperRepository helperRepository, ValidatorExame validator, AppSettings appSettings, ITokenProvider tokenProvider) : base(helperRepository, validator, appSettings, tokenProvider)
        {
            validator.Service = this;
            validator.ServiceConvenio = serviceConvenio;
            validator.ServiceProcedimento = serviceProcedimento;
            _validatorExame = validator;
        }

        /// <summary>
        /// The order matters: the base call comes first, then the two dependent services, and
        /// finally Validator is set to the kept ValidatorExame instance.
        /// </summary>
        public override void SetConnection(Token token)
        {
            base.SetConnection(token);
            _validatorExame.ServiceConvenio.SetConnection(token);
            _validatorExame.ServiceProcedimento.SetConnection(token);
            Validator = _validatorExame;
        }
    }
}
