/*
 * Describes one boleto as XML. Dates stay strings and the amounts are nullable decimals, so a
 * missing element leaves null rather than zero.
 */
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{
    [XmlRoot("boleto")]
    public class Boleto
    {
        public string competencia { get; set; }

        public string vencimento { get; set; }

        public string pagamento { get; set; }

        public decimal? valor { get; set; }

        public decimal? valorPago { get; set; }

        public string doc { get; set; }

        public string link { get; set; }

        public long? situacao { get; set; }

        public string codigoBarra { get; set; }

        public bool? debitoAutomatico { get; set; }

        /// <summary>
        /// Has no XmlElement attribute, so the nested contract data is read from a child element
        /// named Contrato, with a capital C.
        /// </summary>
        public Contrato Contrato { get; set; }

    }
}
