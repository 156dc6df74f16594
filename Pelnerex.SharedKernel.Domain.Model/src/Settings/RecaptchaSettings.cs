/*
 * Holds the reCAPTCHA secret as a settings object derived from ValueObject<RecaptchaSettings>.
 */
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;

namespace Pelnerex.SharedKernel.Domain.Model.Settings
{
    public class RecaptchaSettings : ValueObject<RecaptchaSettings>
    {
        public string Secret { get; set; }
    }
}
