/*
 * Reads three lookup lists from the finance API: TiposLancamento, IndicesReajuste and
 * ContasBancarias. Each is returned as the raw JSON text of a GET to its "All" route. Each method
 * creates an HttpClient on appSettings.UrlApiFinance and authenticates with an appId argument
 * rather than appSettings.Id, so the caller chooses which app the request speaks for. A 400
 * becomes a ValidatorException parsed from the body, and other non-success statuses a plain
 * Exception. Only GetTiposLancamento also writes any exception to the console before rethrowing
 * it.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.SharedKernel.Domain.Proxies
{
    public class ProxyFinance
    {
        public static async Task<string> GetTiposLancamento(
            long appId,
            string tokenString,
            AppSettings appSettings)
        {
            using var httpClient = new HttpClient { BaseAddress = new Uri(appSettings.UrlApiFinance) };

            httpClient.DefaultRequestHeaders.Clear();
            // The AppAuthId header comes from the appId parameter, not from appSettings.Id as in
            // the external tools proxies.
            httpClient.DefaultRequestHeaders.Add("AppAuthId", appId.ToString());
            httpClient.DefaultRequestHeaders.Add("AppToken", tokenString);

            // The try covers the request, the body read and the status mapping. Network failures,
            // a ValidatorException from a 400 and the generic Exception are all logged. Failures
            // while building the client or the Uri happen before the try and are not logged.
            try
            {
                using var response = await httpClient.GetAsync(AppSettings.GetPathApi("TipoLancamento/All"));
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
            catch (Exception ex)
            {
                Console.WriteLine(ex);

                // A bare throw rethrows the same exception with its original stack trace after
                // logging, so callers see the same exception type as in the unlogged methods.
                throw;
            }
        }
        /// <summary>
        /// Same flow as GetTiposLancamento against "IndiceReajuste/All", but with no console
        /// logging: exceptions go straight to the caller.
        /// </summary>
        public static async Task<string> GetIndicesReajuste(
            long appId,
            string tokenString,
            AppSettings appSettings)
        {
            using var httpClient = new HttpClient { BaseAddress = new Uri(appSettings.UrlApiFinance) };

            httpClient.DefaultRequestHeaders.Clear();
            httpClient.DefaultRequestHeaders.Add("AppAuthId", appId.ToString());
            httpClient.DefaultRequestHeaders.Add("AppToken", tokenString);
            using var response = await httpClient.GetAsync(AppSettings.GetPathApi("IndiceReajuste/All"));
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
        /// Fetches "ContaBancaria/All" with the same headers and error mapping. Like
        /// GetIndicesReajuste, it does not log exceptions before they reach the caller.
        /// </summary>
        public static async Task<string> GetContasBancarias(
            long appId,
            string tokenString,
            AppSettings appSettings)
        {
            using var httpClient = new HttpClient { BaseAddress = new Uri(appSettings.UrlApiFinance) };

            httpClient.DefaultRequestHeaders.Clear();
            httpClient.DefaultRequestHeaders.Add("AppAuthId", appId.ToString());
            httpClient.DefaultRequestHeaders.Add("AppToken", tokenString);
            using var response = await httpClient.GetAsync(AppSettings.GetPathApi("ContaBancaria/All"));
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
