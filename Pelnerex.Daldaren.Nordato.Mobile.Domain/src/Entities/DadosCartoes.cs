/*
 * Turns each cartao child directly under the cartoes root into one Cartao list entry.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{
    [XmlRoot("cartoes")]
    public class DadosCartoes
    {
        [XmlElement("cartao")]
        public List<Cartao> Cartoes { get; set; }
    }
}
