/*
 * Posts caller-supplied JSON to the CognitivePerson path of the external tools API and returns the
 * response text as-is. A short-lived HttpClient is created on appSettings.UrlApiExternalTools and
 * carries the app id and the token headers. A 400 is converted into a ValidatorException holding
 * the parsed error list, and every other failure into a plain Exception with the body as its
 * message.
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
    public class ProxyCognitivePerson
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
            using var response = await httpClient.PostAsync(AppSettings.GetPathApi("CognitivePerson"), stringContent);
            var content = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                return content;
            }
            else
            {
                // Only 400 is treated as structured validation output. A 404 or 500 with a JSON
                // body is still thrown as plain text in a generic Exception.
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
