/*
 * Sends create, update and delete requests for video call participants to the external tools
 * service and returns each raw response body as a string. Every method builds its own HttpClient
 * from UrlApiExternalTools and disposes it when the call ends. The methods share no state, so they
 * can be called in any order. A success status returns the body, a 400 turns the body into a
 * ValidatorException, and any other status throws a plain Exception carrying the body text.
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
    /// <summary>
    /// Client for the external tools service's VideoCallUser endpoints. It uses the same header
    /// setup and the same 400-to-ValidatorException mapping as ProxyVideoCall.
    /// </summary>
    public class ProxyVideoCallUser : IProxyVideoCallUser
    {
        /// <summary>
        /// Posts jsonString unchanged to the VideoCallUser path with no local validation, so a
        /// malformed body only shows up through the service's response.
        /// </summary>
        public async Task<string> Create(string tokenString, AppSettings appSettings, string jsonString)
        {
            using var httpClient = new HttpClient { BaseAddress = new Uri(appSettings.UrlApiExternalTools) };

            // The headers are cleared first so that each request carries exactly one AppAuthId,
            // taken from AppSettings.Id, and one AppToken.
            httpClient.DefaultRequestHeaders.Clear();
            httpClient.DefaultRequestHeaders.Add("AppAuthId", appSettings.Id.ToString());
            httpClient.DefaultRequestHeaders.Add("AppToken", tokenString);

            var jsonContent = new StringContent(jsonString, System.Text.Encoding.UTF8, "application/json");

            // GetPathApi is called on the AppSettings type rather than the appSettings argument,
            // so only the base address comes from the instance passed in.
            using var response = await httpClient.PostAsync(AppSettings.GetPathApi("VideoCallUser"), jsonContent);

            // The body is read before the status check so that both error paths can put the
            // server's text into the exception they throw.
            string jsonResponse = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                return jsonResponse;
            }
            else if (response.StatusCode == HttpStatusCode.BadRequest)
            {
                // This assumes every 400 body is a JSON array of ValidatorError. A 400 with any
                // other shape fails inside TextJsonHelper instead of producing a
                // ValidatorException.
                throw new ValidatorException(TextJsonHelper.ToObject<List<ValidatorError>>(jsonResponse));
            }
            else
            {
                throw new Exception(jsonResponse);
            }
        }

        /// <summary>
        /// identificador and senha are concatenated into the URL path without escaping. Characters
        /// such as "/", "?" or "#" change the route, and the password ends up in the request URI.
        /// </summary>
        public async Task<string> UpdateAtendente(string tokenString, AppSettings appSettings, string identificador, string senha, string jsonString)
        {
            // The header setup is the same as in Create; only the verb and the route differ.
            using var httpClient = new HttpClient { BaseAddress = new Uri(appSettings.UrlApiExternalTools) };

            httpClient.DefaultRequestHeaders.Clear();
            httpClient.DefaultRequestHeaders.Add("AppAuthId", appSettings.Id.ToString());
            httpClient.DefaultRequestHeaders.Add("AppToken", tokenString);

            var jsonContent = new StringContent(jsonString, System.Text.Encoding.UTF8, "application/json");

            // For example, identificador "a7" and senha "k9" give the GetPathApi result for
            // "VideoCallUser" followed by "/atendente/a7/k9".
            using var response = await httpClient.PutAsync(AppSettings.GetPathApi("VideoCallUser") + "/atendente/" + identificador + "/" + senha, jsonContent);

            string jsonResponse = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                return jsonResponse;
            }
            else if (response.StatusCode == HttpStatusCode.BadRequest)
            {
                throw new ValidatorException(TextJsonHelper.ToObject<List<ValidatorError>>(jsonResponse));
            }
            else
            {
                throw new Exception(jsonResponse);
            }
        }

        /// <summary>
        /// Replaces the participant with the given id, sending jsonString as the PUT body. Success
        /// and error statuses are mapped the same way as in Create.
        /// </summary>
        public async Task<string> Update(string tokenString, AppSettings appSettings, long id, string jsonString)
        {
            using var httpClient = new HttpClient { BaseAddress = new Uri(appSettings.UrlApiExternalTools) };

            httpClient.DefaultRequestHeaders.Clear();
            httpClient.DefaultRequestHeaders.Add("AppAuthId", appSettings.Id.ToString());
            httpClient.DefaultRequestHeaders.Add("AppToken", tokenString);

            var jsonContent = new StringContent(jsonString, System.Text.Encoding.UTF8, "application/json");

            // The trailing slash is passed inside the GetPathApi argument. For id 42 the request
            // path is whatever GetPathApi returns for "VideoCallUser/", followed by "42".
            using var response = await httpClient.PutAsync(AppSettings.GetPathApi("VideoCallUser/") + id.ToString(), jsonContent);

            string jsonResponse = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                return jsonResponse;
            }
            else if (response.StatusCode == HttpStatusCode.BadRequest)
            {
                throw new ValidatorException(TextJsonHelper.ToObject<List<ValidatorError>>(jsonResponse));
            }
            else
            {
                throw new Exception(jsonResponse);
            }
        }

        /// <summary>
        /// Deletes a participant by id. Its error handling is the same as in Update.
        /// </summary>
        public async Task<string> Remove(string tokenString, AppSettings appSettings, long id)
        {
            using var httpClient = new HttpClient { BaseAddress = new Uri(appSettings.UrlApiExternalTools) };

            httpClient.DefaultRequestHeaders.Clear();
            httpClient.DefaultRequestHeaders.Add("AppAuthId", appSettings.Id.ToString());
            httpClient.DefaultRequestHeaders.Add("AppToken", tokenString);

            // This path is built the same way as Update's, from "VideoCallUser/" plus the id, so a
            // participant is updated and removed at one address; no request body is sent.
            using var response = await httpClient.DeleteAsync(AppSettings.GetPathApi("VideoCallUser/") + id.ToString());

            string jsonResponse = await response.Content.ReadAsStringAsync();

            // A successful delete may come back with an empty body, and ReadAsStringAsync then
            // yields an empty string rather than null.
            if (response.IsSuccessStatusCode)
            {
                return jsonResponse;
            }
            else if (response.StatusCode == HttpStatusCode.BadRequest)
            {
                throw new ValidatorException(TextJsonHelper.ToObject<List<ValidatorError>>(jsonResponse));
            }
            else
            {
                throw new Exception(jsonResponse);
            }
        }
    }
}
