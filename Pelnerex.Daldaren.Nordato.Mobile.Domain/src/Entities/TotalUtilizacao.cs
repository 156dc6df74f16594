/*
 * One per-service total inside ExtratoUtilizacao, with a nullable count and a nullable amount.
 */
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{
    [XmlRoot("totalUtilizacao")]
    public class TotalUtilizacao
    {
        public string servico { get; set; }

        public long? qtdTotal { get; set; }

        public decimal? valorTotal { get; set; }
    }
}
