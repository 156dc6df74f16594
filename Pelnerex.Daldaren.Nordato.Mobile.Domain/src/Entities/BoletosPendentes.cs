/*
 * Same shape as BoletosPagos, but it is read from a boletosPendentes root.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{
    [XmlRoot("boletosPendentes")]
    public class BoletosPendentes
    {
        [XmlElement("boleto")]
        public List<Boleto> Boletos { get; set; }
    }
}
