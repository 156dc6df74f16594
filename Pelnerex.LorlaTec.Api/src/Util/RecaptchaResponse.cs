/*
 * Checks a reCAPTCHA token against Google's siteverify endpoint and returns its success flag, with
 * the parsed reply given back through the out parameter. An empty response or secret returns false
 * without any network call and leaves recaptchaResponse null. Network or parsing errors propagate
 * to the caller.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Pelnerex.LorlaTec.Api.Util
{
    public class RecaptchaUtil
    {
        public static bool ValidaRecaptcha(string encodedResponse, string secret, out RecaptchaResponse recaptchaResponse)
        {
            recaptchaResponse = null;
            
            if (string.IsNullOrEmpty(encodedResponse))
            {
                return false;
            }

            if (string.IsNullOrEmpty(secret))
            {
                return false;
            }

            var validacaoURI = $"https://www.google.com/recaptcha/api/siteverify?secret={secret}&response={encodedResponse}";

            var client = new System.Net.WebClient();
            var jsonResult = client.DownloadString(validacaoURI);

            recaptchaResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<RecaptchaResponse>(jsonResult);

            return recaptchaResponse.Success;
        }
    }

    /// <summary>
    /// JsonProperty maps reply keys such as "error-codes" and "challenge_ts", which are not valid
    /// C# names, onto these properties.
    /// </summary>
    public class RecaptchaResponse
    {
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("error-codes")]
        public IEnumerable<string> ErrorCodes { get; set; }

        [JsonProperty("challenge_ts")]
        public DateTime ChallengeTs { get; set; }

        [JsonProperty("hostname")]
        public string Hostname { get; set; }
    }
}
