/*
 * One daily payment entry. data and valor stay text, so no date or number parsing happens when the
 * XML is read.
 */
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{
    [XmlRoot("pagamentoDiario")]
    public class PagamentoDiario
    {
        public string data { get; set; }

        public string valor { get; set; }

        public string documento { get; set; }

        public string linkDownload { get; set; }

    }
}
