using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceBeneficiarioConvenio : ServiceCrud<BeneficiarioConvenio>
    {
        private readonly IHelperRepository _helperRepository;
        public ServiceBeneficiarioConvenio(IHelperRepository helperRepository, ValidatorBeneficiarioConvenio validator, AppSettings appSettings, ITokenProvider tokenProvider) : base(helperRepository, validator, appSettings, tokenProvider)
        {
            _helperRepository = helperRepository;
            validator.Service = this;
        }

        /// <summary>
        /// Lists the valid cards of one patient for one health plan. Cards with no expiry date, or
        /// expiring today or later, count as valid. Only Id and NumeroCartao are filled in.
        /// </summary>
        public async Task<IList<BeneficiarioConvenio>> ConsultaCartoes(long beneficiarioId, long convenioId)
        {
            using (var session = _helperRepository.OpenSession(Connection))
            {
                var repo = session.GetQueryRepository<BeneficiarioConvenio>();
                var query = repo.Query.Where(x => x.Beneficiario.Id == beneficiarioId && x.Convenio.Id == convenioId && (x.ValidadeCartao == null || x.ValidadeCartao >= DateTime.Now.Date)).Select(x => new BeneficiarioConvenio { Id = x.Id, NumeroCartao = x.NumeroCartao });
                return await repo.List(query);
            }
        }

        /// <summary>
        /// Lists the distinct health plans for which the patient holds at least one card that is
        /// still valid, using the same expiry rule. Distinct works on the loaded objects, so its
        /// result depends on how Convenio defines equality.
        /// </summary>
        public async Task<IEnumerable<Convenio>>ConsultaConveniosAgrupados(long beneficiarioId) 
        {
            using (var session = HelperRepository.OpenSession(Connection))
            {
                var repo = session.GetQueryRepository<BeneficiarioConvenio>();
                var query = repo.Query.Where(x => x.Beneficiario.Id == beneficiarioId && (x.ValidadeCartao == null || x.ValidadeCartao >= DateTime.Now.Date)).Select(x => x.Convenio);
                var convenios = await repo.List(query);
                return convenios.Distinct();
            }
        }
    }
}
