/*
 * Holds the contract summary nested inside Boleto: nomeTitular, produto and numero, all as text.
 */
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{
    [XmlRoot("contrato")]
    public class Contrato
    {
        public string nomeTitular { get; set; }
        public string produto { get; set; }
        public string numero { get; set; }
    }
}
