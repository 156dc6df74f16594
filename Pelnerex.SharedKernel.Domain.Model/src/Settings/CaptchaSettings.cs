/*
 * Public and secret captcha keys, compared field by field through the ValueObject base.
 */
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;

namespace Pelnerex.SharedKernel.Domain.Model.Settings
{
    public class CaptchaSettings : ValueObject<CaptchaSettings>
    {
        public string Public { get; set; } = "YOUR_RECAPTCHA_SITE_KEY";
        public string Secret { get; set; }
    }
}
