/*
 * Checks a virtual-card token against a remote API using HTTP Basic authentication and turns the
 * reply into a CartaoVirtual. ValidarToken creates a new HttpClient for each call, sends a GET
 * with the token appended to a fixed relative path, and chooses the CartaoVirtual constructor by
 * status code.
 */
using Pelnerex.SharedKernel.WebService;
using Pelnerex.Daldaren.Domain.Entities;
using Pelnerex.Daldaren.Domain.Services;
using Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Services
{
    public class ServiceCartaoVirtualNordato : IServiceCartaoVirtual
    {
        /// <summary>
        /// Returns the card with Ok true and an empty Message on success; on failure Ok is false and
        /// Message carries the API's errorMessage (400) or "Erro interno".
        /// </summary>
        public async Task<CartaoVirtual> ValidarToken(string url, string token, string username, string password)
        {
            using var client = new HttpClient
            {
                BaseAddress = new Uri(url)
            };

            client.DefaultRequestHeaders.Clear();
            // Basic credentials are "username:password" as UTF-8 Base64, so "a" and "b" become
            // "YTpi".
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Base64Encode(username + ":" + password));

            // The relative path resolves against BaseAddress, so a base URL without a trailing
            // slash loses its last path segment.
            using var Result = await client.GetAsync("cartaovirtual/api/v1/check-token/" + token);

            if (Result.StatusCode == HttpStatusCode.OK)
            {
                var response = JsonConvert.DeserializeObject<TokenCartaoVirtual>(await Result.Content.ReadAsStringAsync());
                return new CartaoVirtual(response.Token, response.Validadetoken, response.Beneficiario, response.Nome);
            }
            else if (Result.StatusCode == HttpStatusCode.BadRequest)
            {
                var response = JsonConvert.DeserializeObject<Error>(await Result.Content.ReadAsStringAsync());
                return new CartaoVirtual(response.errorMessage);
            }

            // Every status other than 200 or 400 ends here, and its body is never read.
            return new CartaoVirtual("Erro interno");
        }

        private static string Base64Encode(string plainText)
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }
    }
}
