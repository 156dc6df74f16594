/*
 * Posts a JSON string to the CognitiveFaceDetect path of the external tools API and hands back the
 * response body unparsed. A new HttpClient is built per call with the app id and token headers.
 * Success returns the text. A 400 becomes a ValidatorException built from the body, and any other
 * status becomes a plain Exception.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.SharedKernel.Domain.Proxies
{
    public class ProxyCognitiveFaceDetect
    {
        public static async Task<string> Post(string tokenString,
            AppSettings appSettings,
            string jsonString)
        {
            using var httpClient = new HttpClient { BaseAddress = new Uri(appSettings.UrlApiExternalTools) };

            httpClient.DefaultRequestHeaders.Clear();
            httpClient.DefaultRequestHeaders.Add("AppAuthId", appSettings.Id.ToString());
            httpClient.DefaultRequestHeaders.Add("AppToken", tokenString);
            var stringContent = new StringContent(jsonString, Encoding.UTF8, "application/json");
            using var response = await httpClient.PostAsync(AppSettings.GetPathApi("CognitiveFaceDetect"), stringContent);
            var content = await response.Content.ReadAsStringAsync();


            if (response.IsSuccessStatusCode)
            {
                return content;
            }
            else
            {
                // A 400 body is deserialized as a list of ValidatorError, so the service must
                // answer validation failures in that shape. Every other non-success status, such
                // as 401 or 500, falls through to a generic Exception whose message is the raw
                // text.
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
