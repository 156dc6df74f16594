/*
 * One credit line in PagamentoMensal; total is kept as text, not as a number.
 */
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{
    [XmlRoot("credito")]
    public class Credito
    {
        public string descricao { get; set; }

        public string total { get; set; }
    }
}
