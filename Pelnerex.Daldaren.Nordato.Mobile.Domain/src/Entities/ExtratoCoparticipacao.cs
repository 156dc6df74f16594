/*
 * Holds a competencia, a nullable total and the lancamento entries inside a lancamentos wrapper.
 * The total is read as given, not summed from the entries.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{
    [XmlRoot("extratoCoparticipacao")]
    public class ExtratoCoparticipacao
    {
        public string competencia { get; set; }
        public decimal? total { get; set; }

        public string responsavel { get; set; }

        [XmlArray("lancamentos")]
        [XmlArrayItem("lancamento")]
        public List<Lancamento> Lancamentos { get; set; }
    }
}
