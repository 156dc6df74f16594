/*
 * Holds configuration: UserName and Password, plus the ProgressSettings whose Url and Tipo
 * ProgressServiceNordato passes to ServiceProgress.SoapRequest.
 */
namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Settings
{
    public class AppSettingsNordatoMobile
    {
        public string UserName { get; set; }

        public string Password { get; set; }

        public ProgressSettings ProgressSettings { get; set; }
    }

    public class ProgressSettings
    {
        public string Url { get; set; }

        public string Tipo { get; set; }
    }
}
