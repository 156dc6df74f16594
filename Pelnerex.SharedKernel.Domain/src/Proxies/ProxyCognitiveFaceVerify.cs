/*
 * Relays a JSON payload to the CognitiveFaceVerify endpoint of the external tools API and returns
 * the untouched response string. Each call sets up its own HttpClient and sends the app id and the
 * caller's token as the AppAuthId and AppToken headers. A 400 is turned into a ValidatorException
 * from the body, and any other failed status into an Exception carrying the body.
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
    public class ProxyCognitiveFaceVerify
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
            using var response = await httpClient.PostAsync(AppSettings.GetPathApi("CognitiveFaceVerify"), stringContent);
            // Reading the content first keeps it available for both branches below, so an error
            // message never loses the service's reply.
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
