/*
 * One cobertura and dataCarencia pair, both read as plain text with no date parsing.
 */
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{
    [XmlRoot("carencia")]
    public class Carencia
    {
        public string cobertura { get; set; }
        public string dataCarencia { get; set; }
    }
}
