/*
 * Fetches a prescriber from the Memed API by external_id. When the API answers 404, it registers
 * the prescriber with a POST and uses that response instead. Both calls carry the api and secret
 * keys in the query string. Any other failure throws a ValidatorException carrying the response
 * body. On success, data.attributes is deserialized as a UsuarioMemed.
 */
using Pelnerex.SharedKernel.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Domain.Model.Memed;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.Domain.Memed
{
    /// <summary>
    /// Prescribers in the Memed API, found by their external id (the login) and registered when
    /// missing; the answer carries the prescriber's token.
    /// </summary>
    public class ServiceMemed
    {
        public async Task<UsuarioMemed> GetUsuario(UsuarioMemed usuarioMemed, MemedSettings memedSettings)
        {
            // The trailing slash keeps any path inside DominioApi when the relative URIs below are
            // resolved against it.
            using var httpClient = new HttpClient { BaseAddress = new Uri(memedSettings.DominioApi + "/") };
            var chaves = $"api-key={Uri.EscapeDataString(memedSettings.ApiKey)}&secret-key={Uri.EscapeDataString(memedSettings.SecretKey)}";

            var response = await httpClient.GetAsync($"v1/sinapse-prescricao/usuarios/{Uri.EscapeDataString(usuarioMemed.external_id)}?{chaves}");

            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                // The POST body wraps the given user as data.attributes, with data.type set to
                // "usuarios".
                var body = TextJsonHelper.ToString(new { data = new { type = "usuarios", attributes = usuarioMemed } });
                response = await httpClient.PostAsync($"v1/sinapse-prescricao/usuarios?{chaves}", new StringContent(body, Encoding.UTF8, "application/json"));
            }

            var content = await response.Content.ReadAsStringAsync();

            // This check also covers a failed POST after a 404.
            if (!response.IsSuccessStatusCode)
                throw new ValidatorException("validation.memed.usuario", content);

            using var json = JsonDocument.Parse(content);
            return TextJsonHelper.ToObject<UsuarioMemed>(json.RootElement.GetProperty("data").GetProperty("attributes"));
        }
    }
}
