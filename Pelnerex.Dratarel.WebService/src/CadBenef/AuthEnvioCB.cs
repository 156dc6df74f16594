/*
 * Body of an OAuth 2.0 client credentials token request, whose property names match the form
 * fields sent.
 */
using System.Web;

namespace Pelnerex.Dratarel.WebService.CadBenef
{
    public class AuthEnvioCB
    {
        public string grant_type { get; set; }
        public string client_id { get; set; }
        public string client_secret { get; set; }

        /// <summary>
        /// Auth Construtor
        /// </summary>
        public AuthEnvioCB() { }

        /// <summary>
        /// Fixes grant_type to client_credentials, while the empty constructor leaves all three
        /// fields null.
        /// </summary>
        public AuthEnvioCB(string client_id, string client_secret)
        {
            grant_type = "client_credentials";
            this.client_id = client_id;
            this.client_secret = client_secret;

        }
    }
}
