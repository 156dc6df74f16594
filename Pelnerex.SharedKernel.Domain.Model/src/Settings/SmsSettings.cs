/*
 * Holds the SMS API address and the token used to access it.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Settings;

public class SmsSettings
{
    public string UrlApi { get; set; }
    public string Token { get; set; }
}
