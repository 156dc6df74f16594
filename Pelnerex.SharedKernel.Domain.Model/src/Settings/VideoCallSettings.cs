/*
 * Holds the video call API and web addresses together with the Twilio account credentials.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Settings;

public class VideoCallSettings
{
    public string UrlApi { get; set; }
    public string UrlWeb { get; set; }
    public string TwilioAccountSid { get; set; }
    public string TwilioAuthToken { get; set; }
}
