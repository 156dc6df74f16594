/*
 * Groups a beneficiary with its operadora and plano, each read from its own named child element
 * under the beneficiarioDetalhe root.
 */
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{
    [XmlRoot("beneficiarioDetalhe")]
    public class BeneficiarioDetalhe
    {
        [XmlElement("beneficiario")]
        public Beneficiario Beneficiario { get; set; }

        [XmlElement("operadora")]
        public Operadora Operadora { get; set; }

        [XmlElement("plano")]
        public Plano Plano { get; set; }
    }
}
