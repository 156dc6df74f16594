/*
 * One protocol paid by the pay slip, with its batch and dates, and the amounts presented, denied,
 * credited and released.
 */
using System;
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite
{
    public class ct_protocolo
    {
        public string nroProtocolo { get; set; }
        public string nroLote { get; set; }

        /// <summary>
        /// A date-only XML value. If the element is absent, the non-nullable DateTime stays at
        /// DateTime.MinValue.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime dataRecebimento { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime dataPagamento { get; set; }

        public decimal valorApresentado { get; set; }
        public decimal valorGlosado { get; set; }
        public decimal valorCredito { get; set; }
        public decimal valorLiberado { get; set; }
    }
}
