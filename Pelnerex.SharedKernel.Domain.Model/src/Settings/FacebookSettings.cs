/*
 * Plain holder for an endpoint URL, an access token and a pixel identifier.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Settings
{
    public class FacebookSettings
    {
        public string Url { get; set; }

        public string Token { get; set; }

        public string PixelId { get; set; }
    }
}
