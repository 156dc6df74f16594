/*
 * Sends a caller-built JSON body to the CognitiveFace endpoint of the external tools API and
 * returns the raw response text. Post creates a fresh HttpClient on
 * appSettings.UrlApiExternalTools for each call and identifies the app with the AppAuthId
 * (appSettings.Id) and AppToken headers. A 400 response becomes a ValidatorException. Any other
 * failure becomes a plain Exception whose message is the response body.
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
    public class ProxyCognitiveFace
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
            using var response = await httpClient.PostAsync(AppSettings.GetPathApi("CognitiveFace"), stringContent);
            // The body is read before the status check because it is needed either way: as the
            // return value on success, or as the error payload.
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
