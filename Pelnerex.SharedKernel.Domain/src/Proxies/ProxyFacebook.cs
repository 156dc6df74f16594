/*
 * Posts a caller-built event JSON to the Facebook pixel events endpoint and returns the response
 * text. The target URL is built from FacebookSettings: the base Url, the PixelId, "/events" and
 * the access token as a query parameter. A 400 becomes a ValidatorException parsed from the body,
 * and other failures a plain Exception.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.SharedKernel.Domain.Proxies
{
    public class ProxyFacebook
    {
        public static async Task<string> SendTrackingPixel(
         string facebookRequestJson, FacebookSettings facebookSettings)
        {
            // Url first passes through SetSlash and then has PixelId appended. With PixelId "123",
            // the address reads Url, then "123/events?access_token=" followed by Token.
            using var httpClient = new HttpClient { BaseAddress = new Uri(facebookSettings.Url.SetSlash()
             + facebookSettings.PixelId + "/events?access_token=" + facebookSettings.Token ) };

            var stringContent = new StringContent(facebookRequestJson, Encoding.UTF8, "application/json");
            // The full endpoint, query string included, lives in BaseAddress, so that same URI is
            // the request target.
            using var response = await httpClient.PostAsync(httpClient.BaseAddress, stringContent);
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
