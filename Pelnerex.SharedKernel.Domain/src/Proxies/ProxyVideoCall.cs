/*
 * Calls a remote video-call API over HTTP and returns the raw JSON response body as a string. Each
 * method builds its own HttpClient from appSettings.UrlApiExternalTools, and all but GetDefinicao
 * send AppAuthId (appSettings.Id) and AppToken headers. The request path comes from
 * AppSettings.GetPathApi plus ids or an OData query. Every method maps the result the same way: a
 * success status returns the body, 400 is parsed as a ValidatorError list and thrown as
 * ValidatorException, and any other status throws Exception with the body as its message. Calls
 * share no state.
 */
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Domain.Model.Proxies;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Model.Validation;

using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.Domain.Proxies
{
    public class ProxyVideoCall : IProxyVideoCall
    {
        /// <summary>
        /// POSTs jsonString unchanged to the VideoCall path as UTF-8 application/json, with no
        /// validation before sending.
        /// </summary>
        public async Task<string> Create(string tokenString, AppSettings appSettings, string jsonString)
        {
            // A new client for each call, disposed when the method returns. The Uri constructor
            // throws if UrlApiExternalTools is null or not an absolute URI.
            using var httpClient = new HttpClient { BaseAddress = new Uri(appSettings.UrlApiExternalTools) };

            // Clearing a fresh client means the request carries only the two headers added next.
            httpClient.DefaultRequestHeaders.Clear();
            httpClient.DefaultRequestHeaders.Add("AppAuthId", appSettings.Id.ToString());
            httpClient.DefaultRequestHeaders.Add("AppToken", tokenString);

            var jsonContent = new StringContent(jsonString, System.Text.Encoding.UTF8, "application/json");

            // GetPathApi is static, so only the base address comes from appSettings and the path
            // is the same for every settings instance.
            using var response = await httpClient.PostAsync(AppSettings.GetPathApi($"VideoCall"), jsonContent);

            // The body is read before the status is checked, so error responses supply their text
            // to the exceptions below.
            string jsonResponse = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                return jsonResponse;
            }
            else if (response.StatusCode == HttpStatusCode.BadRequest)
            {
                // Only 400 counts as a validation failure. Other 4xx and 5xx codes fall through to
                // the plain Exception.
                throw new ValidatorException(TextJsonHelper.ToObject<List<ValidatorError>>(jsonResponse));
            }
            else
            {
                throw new Exception(jsonResponse);
            }
        }

        public async Task<string> Put(string tokenString, AppSettings appSettings, long id, string jsonString)
        {
            using var httpClient = new HttpClient { BaseAddress = new Uri(appSettings.UrlApiExternalTools) };

            httpClient.DefaultRequestHeaders.Clear();
            httpClient.DefaultRequestHeaders.Add("AppAuthId", appSettings.Id.ToString());
            httpClient.DefaultRequestHeaders.Add("AppToken", tokenString);

            var jsonContent = new StringContent(jsonString, System.Text.Encoding.UTF8, "application/json");

            // The id follows a slash after the VideoCall path. For example, id 42 gives that path
            // plus "/42".
            using var response = await httpClient.PutAsync($"{AppSettings.GetPathApi($"VideoCall")}/{id}", jsonContent);

            string jsonResponse = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                return jsonResponse;
            }

            if (response.StatusCode == HttpStatusCode.BadRequest)
            {
                throw new ValidatorException(TextJsonHelper.ToObject<List<ValidatorError>>(jsonResponse));
            }

            throw new Exception(jsonResponse);
        }

        public async Task<string> Delete(string tokenString, AppSettings appSettings, long id)
        {
            using var httpClient = new HttpClient { BaseAddress = new Uri(appSettings.UrlApiExternalTools) };

            httpClient.DefaultRequestHeaders.Clear();
            httpClient.DefaultRequestHeaders.Add("AppAuthId", appSettings.Id.ToString());
            httpClient.DefaultRequestHeaders.Add("AppToken", tokenString);

            // No request body is sent. The id goes into the path the same way as in Put.
            using var response = await httpClient.DeleteAsync($"{AppSettings.GetPathApi($"VideoCall")}/{id}");

            string jsonResponse = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                return jsonResponse;
            }

            if (response.StatusCode == HttpStatusCode.BadRequest)
            {
                throw new ValidatorException(TextJsonHelper.ToObject<List<ValidatorError>>(jsonResponse));
            }

            throw new Exception(jsonResponse);
        }

        public async Task<string> GetOdata(string odata, string tokenString, AppSettings appSettings)
        {
            using var httpClient = new HttpClient { BaseAddress = new Uri(appSettings.UrlApiExternalTools) };

            httpClient.DefaultRequestHeaders.Clear();
            httpClient.DefaultRequestHeaders.Add("AppAuthId", appSettings.Id.ToString());
            httpClient.DefaultRequestHeaders.Add("AppToken", tokenString);

            // odata is appended directly, with no separator or encoding, so it must already begin
            // with "?". ODataParts.ToQueryString produces that form, for example
            // "?$count=false&$top=100".
            using var response = await httpClient.GetAsync($"{AppSettings.GetPathApi($"VideoCall/OData")}{odata}");

            string jsonResponse = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                return jsonResponse;
            }

            if (response.StatusCode == HttpStatusCode.BadRequest)
            {
                throw new ValidatorException(TextJsonHelper.ToObject<List<ValidatorError>>(jsonResponse));
            }

            throw new Exception(jsonResponse);
        }

        public async Task<string> GetDefinicao(AppSettings appSettings)
        {
            using var httpClient = new HttpClient { BaseAddress = new Uri(appSettings.UrlApiExternalTools) };

            // No AppAuthId or AppToken header is added, so this is the only request here sent
            // without credentials.
            httpClient.DefaultRequestHeaders.Clear();

            using var response = await httpClient.GetAsync($"{AppSettings.GetPathApi($"VideoCall/Definicao")}");

            string jsonResponse = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                return jsonResponse;
            }

            if (response.StatusCode == HttpStatusCode.BadRequest)
            {
                throw new ValidatorException(TextJsonHelper.ToObject<List<ValidatorError>>(jsonResponse));
            }

            throw new Exception(jsonResponse);
        }

        /// <summary>
        /// This overload reads a single call by its id. The overload below looks one up by entity
        /// name and id.
        /// </summary>
        public async Task<string> Get(string tokenString, AppSettings appSettings, long videoCallId)
        {
            using var httpClient = new HttpClient { BaseAddress = new Uri(appSettings.UrlApiExternalTools) };

            httpClient.DefaultRequestHeaders.Clear();
            httpClient.DefaultRequestHeaders.Add("AppAuthId", appSettings.Id.ToString());
            httpClient.DefaultRequestHeaders.Add("AppToken", tokenString);

            using var response = await httpClient.GetAsync($"{AppSettings.GetPathApi($"VideoCall")}/{videoCallId}");

            string jsonResponse = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                return jsonResponse;
            }

            if (response.StatusCode == HttpStatusCode.BadRequest)
            {
                throw new ValidatorException(TextJsonHelper.ToObject<List<ValidatorError>>(jsonResponse));
            }

            throw new Exception(jsonResponse);
        }

        public async Task<string> Get(string tokenString, AppSettings appSettings, string entidadeNome, long entidadeId)
        {
            using var httpClient = new HttpClient { BaseAddress = new Uri(appSettings.UrlApiExternalTools) };

            httpClient.DefaultRequestHeaders.Clear();
            httpClient.DefaultRequestHeaders.Add("AppAuthId", appSettings.Id.ToString());
            httpClient.DefaultRequestHeaders.Add("AppToken", tokenString);

            // entidadeNome is placed into the path without escaping. For example, ("Agenda", 7)
            // gives the VideoCall path plus "/Agenda/7".
            using var response = await httpClient.GetAsync($"{AppSettings.GetPathApi($"VideoCall")}/{entidadeNome}/{entidadeId}");

            string jsonResponse = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                return jsonResponse;
            }

            if (response.StatusCode == HttpStatusCode.BadRequest)
            {
                throw new ValidatorException(TextJsonHelper.ToObject<List<ValidatorError>>(jsonResponse));
            }

            throw new Exception(jsonResponse);
        }

        public async Task<string> PutNotificarUsuario(string tokenString, AppSettings appSettings, long videoCallId, long videoCallUserId, Dictionary<string, string> tags)
        {
            using var httpClient = new HttpClient { BaseAddress = new Uri(appSettings.UrlApiExternalTools) };

            httpClient.DefaultRequestHeaders.Clear();
            httpClient.DefaultRequestHeaders.Add("AppAuthId", appSettings.Id.ToString());
            httpClient.DefaultRequestHeaders.Add("AppToken", tokenString);

            // The tags dictionary is serialized by TextJsonHelper.ToString and becomes the whole
            // request body.
            var jsonContent = new StringContent(TextJsonHelper.ToString(tags), System.Text.Encoding.UTF8, "application/json");

            // The two ids pick the call and its user in the path:
            // VideoCall/{videoCallId}/Notificar/VideoCallUser/{videoCallUserId}.
            using var response = await httpClient.PutAsync($"{AppSettings.GetPathApi($"VideoCall")}/{videoCallId}/Notificar/VideoCallUser/{videoCallUserId}", jsonContent);

            string jsonResponse = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                return jsonResponse;
            }

            if (response.StatusCode == HttpStatusCode.BadRequest)
            {
                throw new ValidatorException(TextJsonHelper.ToObject<List<ValidatorError>>(jsonResponse));
            }

            throw new Exception(jsonResponse);
        }
    }
}
