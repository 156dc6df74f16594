/*
 * Collects paid slips, one list entry per boleto element placed directly under the root, with no
 * wrapper element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{
    [XmlRoot("boletosPagos")]
    public class BoletosPagos
    {
        [XmlElement("boleto")]
        public List<Boleto> Boletos { get; set; }
    }
}
