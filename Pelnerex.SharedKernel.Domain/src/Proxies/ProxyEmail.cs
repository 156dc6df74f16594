/*
 * Calls the Email area of the external tools API: Send posts a JSON message, GetOdata runs an
 * OData query, and GetDefinicao fetches a definition document. Each method builds its own
 * HttpClient on appSettings.UrlApiExternalTools, returns the raw response text on success, and
 * maps a 400 to a ValidatorException built from the body and any other failure to a plain
 * Exception. Send and GetOdata authenticate with the AppAuthId and AppToken headers. GetDefinicao
 * sends no such headers. The class implements IProxyEmail, so unlike the static proxies it is used
 * through an instance.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Domain.Model.Proxies;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.SharedKernel.Domain.Proxies
{
    public class ProxyEmail : IProxyEmail
    {
        public async Task<string> Send(
            string tokenString,
            AppSettings appSettings,
            string jsonString)
        {
            using var httpClient = new HttpClient { BaseAddress = new Uri(appSettings.UrlApiExternalTools) };

            httpClient.DefaultRequestHeaders.Clear();
            httpClient.DefaultRequestHeaders.Add("AppAuthId", appSettings.Id.ToString());
            httpClient.DefaultRequestHeaders.Add("AppToken", tokenString);
            var stringContent = new StringContent(jsonString, Encoding.UTF8, "application/json");
            // The JSON string is sent unchanged as UTF-8 application/json. Building and validating
            // the message is left to the caller and the remote API.
            using var response = await httpClient.PostAsync(AppSettings.GetPathApi("Email"), stringContent);
            var content = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                return content;
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    var errors = TextJsonHelper.ToObject<List<ValidatorError>>(content);

                    throw new ValidatorException(errors);
                }
                else
                {
                    throw new Exception(content);
                }
            }
        }

        public async Task<string> GetOdata(string odata,
            string tokenString,
            AppSettings appSettings)
        {

            using var httpClient = new HttpClient { BaseAddress = new Uri(appSettings.UrlApiExternalTools) };

            httpClient.DefaultRequestHeaders.Clear();
            httpClient.DefaultRequestHeaders.Add("AppAuthId", appSettings.Id.ToString());
            httpClient.DefaultRequestHeaders.Add("AppToken", tokenString);

            // The odata text is concatenated directly after "Email/OData", so it must include its
            // own leading separator. For example, odata "?$top=5" produces "Email/OData?$top=5"
            // before GetPathApi is applied. An empty string queries "Email/OData" with no options.
            using var response = await httpClient.GetAsync(AppSettings.GetPathApi("Email/OData" + odata));
            var content = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                return content;
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    // A 400 from the OData endpoint is expected to carry a JSON list of
                    // ValidatorError, in the same shape as the Send endpoint.
                    var errors = TextJsonHelper.ToObject<List<ValidatorError>>(content);

                    throw new ValidatorException(errors);
                }
                else
                {
                    throw new Exception(content);
                }
            }

        }
        public async Task<string> GetDefinicao(AppSettings appSettings)
        {

            using var httpClient = new HttpClient { BaseAddress = new Uri(appSettings.UrlApiExternalTools) };

            // Only Clear is called here and no AppAuthId or AppToken header is added, so this
            // request goes out without app credentials.
            httpClient.DefaultRequestHeaders.Clear();
            using var response = await httpClient.GetAsync(AppSettings.GetPathApi("Email/Definicao"));
            var content = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                return content;
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    var errors = TextJsonHelper.ToObject<List<ValidatorError>>(content);

                    throw new ValidatorException(errors);
                }
                else
                {
                    throw new Exception(content);
                }
            }

        }
    }
}
