using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{
    /// <summary>
    /// Shape of the service error reply that ProgressServiceNordato reads after a typed parse
    /// fails.
    /// </summary>
    [XmlRoot("error")]
    public class Error
    {
        public string statusCode { get; set; }
        public string errorMessage { get; set; }
    }
}
