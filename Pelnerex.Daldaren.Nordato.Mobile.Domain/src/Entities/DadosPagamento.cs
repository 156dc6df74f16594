/*
 * Sorts a pagamentos reply into three lists by child element name. Each diario, futuro or producao
 * element directly under the root becomes one entry of the matching list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{
    [XmlRoot("pagamentos")]
    public class DadosPagamento
    {
        [XmlElement("diario")]
        public List<PagamentoDiario> PagamentosDiario { get; set; }

        [XmlElement("futuro")]
        public List<PagamentoFuturo> PagamentosFuturo { get; set; }

        [XmlElement("producao")]
        public List<PagamentoProducao> PagamentosProducao { get; set; }
    }
}
