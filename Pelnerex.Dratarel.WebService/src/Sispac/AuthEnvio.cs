/*
 * Body of an OAuth 2.0 password grant token request, holding grant_type, username and password.
 */
using System.Web;

namespace Pelnerex.Dratarel.WebService.Sispac
{
    public class AuthEnvio
    {
        public string grant_type { get; set; }
        public string username { get; set; }
        public string password { get; set; }

        /// <summary>
        /// Auth Construtor
        /// </summary>
        public AuthEnvio() { }

        /// <summary>
        /// Sets grant_type to password, while the empty constructor leaves all three fields null.
        /// </summary>
        public AuthEnvio(string username, string password)
        {
            grant_type = "password";

            this.username = username;
            this.password = password;

        }
    }
}
