/*
 * Holds the endpoint URL and input type sent with SOAP requests.
 */
namespace Dratarel.Domain.Dtos
{
    public class ProgressSettings
    {
        public string Url { get; set; }
        public string Tipo { get; set; }
    }
}
