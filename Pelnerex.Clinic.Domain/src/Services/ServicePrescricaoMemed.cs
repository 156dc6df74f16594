/*
 * Stores Memed prescription records and fetches a prescription's content from the Memed API. A
 * prescription is looked up under the token of the professional who performed the given
 * attendance. GetByIdMemed finds a local record by its Memed-side id.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.SharedKernel.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Net;
using System.Collections.Generic;
using Pelnerex.SharedKernel.Domain.Model.Dtos;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServicePrescricaoMemed : ServiceCrud<PrescricaoMemed>
    {
        private readonly MemedSettings _memedSettings;
        private readonly ServiceAtendimento _serviceAtendimento;
        private readonly ServiceProfissional _serviceProfissional;

        public ServicePrescricaoMemed(
            IHelperRepository helperRepository,
            Validator<PrescricaoMemed> validator,
            AppSettings appSettings,
            ITokenProvider tokenProvider,
            MemedSettings memedSettings,
            ServiceAtendimento serviceAtendimento,
            ServiceProfissional serviceProfissional) : base(helperRepository, validator, appSettings, tokenProvider)
        {
            _memedSettings = memedSettings;
            _serviceAtendimento = serviceAtendimento;
            _serviceProfissional = serviceProfissional;
        }

        /// <summary>
        /// The body is returned as raw text on success. A 400 response is parsed as a list of
        /// ValidatorError and thrown as a ValidatorException. Any other status throws a plain
        /// Exception carrying the body.
        /// </summary>
        public async Task<string> GetPrescricaoFromMemed(long prescricaoId, long atendimentoId)
        {
            var atendimento = await _serviceAtendimento.Get(atendimentoId);
            var tokenProfissional = await _serviceProfissional.GetTokenMemed(atendimento.ProfissionalExecutante.Id);

            // The trailing "/" matters: without it, the relative path "v1/…" would replace the
            // last segment of DominioApi instead of being appended to it.
            using var _httpClient = new HttpClient
            {
                BaseAddress = new Uri(_memedSettings.DominioApi + "/")
            };
            _httpClient.DefaultRequestHeaders.Clear();
            // The professional's Memed token travels in the query string, not in a header.
            using var response = await _httpClient.GetAsync($"v1/prescricoes/{prescricaoId}?token={tokenProfissional}");

            var content = await response.Content.ReadAsStringAsync();
            if (response.IsSuccessStatusCode)
            {
                return content;
            }

            if (response.StatusCode == HttpStatusCode.BadRequest)
            {
                throw new ValidatorException(TextJsonHelper.ToObject<List<ValidatorError>>(content));
            }

            // Covers every non-success status other than 400, such as 401 or 500.
            throw new Exception($"{content}");
        }

        /// <summary>
        /// Matches on IdMemed, the external identifier, not on the local primary key.
        /// </summary>
        public async Task<PrescricaoMemed> GetByIdMemed(long idMemed)
        {
            return await Get(x => x.IdMemed == idMemed);
        }
    }
}
