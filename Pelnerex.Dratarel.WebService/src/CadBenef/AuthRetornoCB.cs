/*
 * Token reply to the client credentials request; expires_in is nullable, so a lifetime the reply
 * omits stays null rather than zero.
 */
namespace Pelnerex.Dratarel.WebService.CadBenef
{
    public class AuthRetornoCB
    {

        public string access_token { get; set; }
        public int? expires_in { get; set; }
        public string token_type { get; set; }

        /// <summary>
        /// Auth Construtor
        /// </summary>
        public AuthRetornoCB() { }

    }
}
