using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Pdf;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Interfaces;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;
using System;
using System.Threading.Tasks;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceBeneficiario : ServiceCrud<Beneficiario>
    {
        private readonly IServicePdf _servicePdf;
        private readonly ValidatorBeneficiario _validatorBeneficiario;

        public ServiceBeneficiario(IHelperRepository helperRepository, ServiceConvenio serviceConvenio, ServiceBeneficiarioConvenio serviceBeneficiarioConvenio, ValidatorBeneficiario validator, AppSettings appSettings, ITokenProvider tokenProvider, IServicePdf servicePdf) : base(helperRepository, validator, appSettings, tokenProvider)
        {
            _servicePdf = servicePdf;
            validator.Service = this;
            validator.ServiceConvenio = serviceConvenio;
            _validatorBeneficiario = validator;
        }

        /// <summary>
        /// The convenio service used by the validator must share this token's connection. The
        /// validator is then set again so that base.SetConnection cannot leave another one in
        /// place.
        /// </summary>
        public override void SetConnection(Token token)
        {
            base.SetConnection(token);
            _validatorBeneficiario.ServiceConvenio.SetConnection(Token);
            Validator = _validatorBeneficiario;
        }

        /// <summary>
        /// Returns the PDF bytes of the patient sheet. It throws when the patient does not exist.
        /// </summary>
        public async Task<byte[]> GerarFichaPaciente(long pacienteId)
        {
            Beneficiario paciente;
            using (var session = HelperRepository.OpenSession(Connection))
            {
                var repoAtendimento = session.GetQueryRepository<Atendimento>();
                paciente = await session.GetRepository<Beneficiario>().Get(pacienteId);
                if (paciente == null)
                {
                    throw new System.Exception("Paciente não encontrado");
                }
                // Takes the patient's most recent Atendimento by DataAtendimento, newest first.
                // The result may be null for a patient with no visits, and the PDF service
                // receives it as it is.
                var ultimoAtendimento = await repoAtendimento.Get(x => x.Beneficiario.Id == paciente.Id, y => y.DataAtendimento, SharedKernel.Domain.Model.Enums.TipoOrdenacao.Decrescente);
                // The PDF is built while the session is still open, so lazy-loaded data on the
                // patient stays reachable.
                return _servicePdf.GerarFichaPaciente(paciente, ultimoAtendimento);
            }
        }
    }


}
