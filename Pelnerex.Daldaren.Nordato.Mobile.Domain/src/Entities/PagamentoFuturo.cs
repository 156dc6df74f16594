/*
 * One future payment entry of DadosPagamento, with its natureza, valor and dataVencimento all kept
 * as text.
 */
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{
    [XmlRoot("pagamentoFuturo")]
    public class PagamentoFuturo
    {
        public string natureza { get; set; }

        public string valor { get; set; }

        public string dataVencimento { get; set; }
    }
}
