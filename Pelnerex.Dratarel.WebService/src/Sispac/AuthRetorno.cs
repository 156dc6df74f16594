/*
 * Token reply for the password grant; senha_expirada is a plain bool, so a reply without it reads
 * as false, while a missing expires_in stays null.
 */
namespace Pelnerex.Dratarel.WebService.Sispac
{
    public class AuthRetorno
    {

        public string access_token { get; set; }
        public int? expires_in { get; set; }
        public bool senha_expirada { get; set; }
        public string token_id { get; set; }
        public string token_type { get; set; }
        public string user_id { get; set; }

        /// <summary>
        /// Auth Construtor
        /// </summary>
        public AuthRetorno() { }

    }
}
