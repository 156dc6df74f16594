/*
 * Models a monthly payment: credito items inside a creditos wrapper, debito items inside a debitos
 * wrapper, and one linkDownload text.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{
    [XmlRoot("pagamentoMensal")]
    public class PagamentoMensal
    {
        [XmlArray("creditos")]
        [XmlArrayItem("credito")]
        public List<Credito> Creditos { get; set; }

        [XmlArray("debitos")]
        [XmlArrayItem("debito")]
        public List<Debito> Debitos { get; set; }

        public string linkDownload { get; set; }
    }
}
