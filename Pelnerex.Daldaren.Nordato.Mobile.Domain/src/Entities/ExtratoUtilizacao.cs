/*
 * Pairs per-service totals with individual lancamento entries, each list inside its own wrapper
 * element. Lancamento is the same type that ExtratoCoparticipacao uses.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{
    [XmlRoot("extratoUtilizacao")]
    public class ExtratoUtilizacao
    {
        [XmlArray("totais")]
        [XmlArrayItem("total")]
        public List<TotalUtilizacao> Totais { get; set; }

        [XmlArray("lancamentos")]
        [XmlArrayItem("lancamento")]
        public List<Lancamento> Lancamentos { get; set; }
    }
}
