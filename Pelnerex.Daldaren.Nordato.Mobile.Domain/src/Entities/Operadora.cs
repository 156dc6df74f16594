/*
 * Operator identification nested in BeneficiarioDetalhe, with registroAns and cnpj kept as text.
 */
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{
    [XmlRoot("operadora")]
    public class Operadora
    {
        public string registroAns { get; set; }
        public string cnpj { get; set; }
        public string contato { get; set; }
        public string fantasia { get; set; }

    }
}
