/*
 * ProxySms sends requests to the SMS endpoints of the external tools API. Each of its five methods
 * builds its own HttpClient on appSettings.UrlApiExternalTools and builds its route with
 * AppSettings.GetPathApi. GetDefinicao sends no headers. The other four send AppAuthId from
 * appSettings.Id and AppToken from tokenString. On success a method returns the response body as
 * text. A 400 is parsed as a List<ValidatorError> and thrown as ValidatorException, and any other
 * failure throws a plain Exception carrying the body. The methods share no state, so they can be
 * called in any order.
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
    /// <summary>
    /// Client for the SMS endpoints of the external tools API; every method returns the raw
    /// response body.
    /// </summary>
    public class ProxySms : IProxySms
    {
        /// <summary>
        /// queryString is appended directly after "Sms/OData", so it must carry its own separator.
        /// </summary>
        public async Task<string> GetOdata(string queryString,
            string tokenString,
            AppSettings appSettings)
        {

            // The client is created per call and disposed by the using declaration when the method
            // ends. The single-argument Uri constructor throws if UrlApiExternalTools is null or
            // not an absolute URI.
            using var httpClient = new HttpClient { BaseAddress = new Uri(appSettings.UrlApiExternalTools) };

            // Clearing first means AppAuthId and AppToken are the only default headers this
            // request carries.
            httpClient.DefaultRequestHeaders.Clear();
            httpClient.DefaultRequestHeaders.Add("AppAuthId", appSettings.Id.ToString());
            httpClient.DefaultRequestHeaders.Add("AppToken", tokenString);

            // Example: queryString "?$top=10" gives "Sms/OData?$top=10" before GetPathApi runs. An
            // empty queryString gives just "Sms/OData".
            using var response = await httpClient.GetAsync(AppSettings.GetPathApi("Sms/OData" + queryString));
            // The body is read before the status is checked, so the same text serves as the
            // result, the error list or the exception message.
            var content = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                return content;
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    // The 400 body must be a JSON list of ValidatorError objects for this to yield
                    // the errors.
                    var errors = TextJsonHelper.ToObject<List<ValidatorError>>(content);

                    throw new ValidatorException(errors);
                }
                else
                {
                    // A status such as 401 or 500 ends up here, with the raw body as the message.
                    throw new Exception(content);
                }
            }

        }
        /// <summary>
        /// Like the email definition call, this request sends no app credentials.
        /// </summary>
        public async Task<string> GetDefinicao(AppSettings appSettings)
        {

            using var httpClient = new HttpClient { BaseAddress = new Uri(appSettings.UrlApiExternalTools) };

            httpClient.DefaultRequestHeaders.Clear();
            using var response = await httpClient.GetAsync(AppSettings.GetPathApi("Sms/Definicao"));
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
        /// <summary>
        /// GetStatus reads the status of one SMS by its id. The id goes into the path as given, so
        /// zero or a negative value is sent unchanged.
        /// </summary>
        public async Task<string> GetStatus(long id,
            string tokenString,
            AppSettings appSettings)
        {

            using var httpClient = new HttpClient { BaseAddress = new Uri(appSettings.UrlApiExternalTools) };

            httpClient.DefaultRequestHeaders.Clear();
            httpClient.DefaultRequestHeaders.Add("AppAuthId", appSettings.Id.ToString());
            httpClient.DefaultRequestHeaders.Add("AppToken", tokenString);

            // The id is appended inside the argument to GetPathApi, giving "Sms/Status/{id}".
            using var response = await httpClient.GetAsync(AppSettings.GetPathApi("Sms/Status/" + id.ToString()));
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
        /// <summary>
        /// Cancel issues a PUT for one SMS. For example, id 42 gives GetPathApi("Sms/Cancel/")
        /// followed by "42".
        /// </summary>
        public async Task<string> Cancel(long id,
            string tokenString,
            AppSettings appSettings)
        {
            using var httpClient = new HttpClient { BaseAddress = new Uri(appSettings.UrlApiExternalTools) };

            httpClient.DefaultRequestHeaders.Clear();
            httpClient.DefaultRequestHeaders.Add("AppAuthId", appSettings.Id.ToString());
            httpClient.DefaultRequestHeaders.Add("AppToken", tokenString);
            // A PUT requires a body, so an empty JSON-typed body is sent.
            var stringContent = new StringContent(string.Empty, Encoding.UTF8, "application/json");
            // The id is appended after GetPathApi has processed "Sms/Cancel/", unlike in
            // GetStatus, so the two build their paths in a different order.
            using var response = await httpClient.PutAsync(AppSettings.GetPathApi("Sms/Cancel/") + id.ToString(), stringContent);
            var content = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                return content;
            }
            else
            {
                // Cancel maps errors the same way as the other methods: only a 400 becomes a
                // ValidatorException.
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
        /// <summary>
        /// Posts the SMS payload unchanged and returns the server's response.
        /// </summary>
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
            // The route is plain "Sms" with no suffix. The method is a POST with the caller's JSON
            // sent as UTF-8.
            using var response = await httpClient.PostAsync(AppSettings.GetPathApi("Sms"), stringContent);
            var content = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                return content;
            }
            else
            {
                // A 400 body is parsed as validator errors and rethrown as ValidatorException.
                if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    var errors = TextJsonHelper.ToObject<List<ValidatorError>>(content);

                    throw new ValidatorException(errors);
                }
                else
                {
                    // Other failures throw with the response body as the message.
                    throw new Exception(content);
                }
            }

        }
    }
}
