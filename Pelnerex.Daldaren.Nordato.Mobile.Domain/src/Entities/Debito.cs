/*
 * One debit line. @base escapes the C# keyword, so both the property and its XML element are named
 * base.
 */
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{
    [XmlRoot("debito")]
    public class Debito
    {
        public string descricao { get; set; }

        public string @base { get; set; }

        public string total { get; set; }
    }
}
