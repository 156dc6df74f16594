/*
 * Models one cooperado record from XML. Every field is a string, including nascimento and cpf, so
 * no format is checked when the XML is read.
 */
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{
    [XmlRoot("cooperado")]
    public class Cooperado
    {
        public string daldaren { get; set; }
        public string numero { get; set; }
        public string nome { get; set; }
        public string nascimento { get; set; }
        public string ufConselho { get; set; }
        public string crm { get; set; }
        public string cpf { get; set; }
        public string celular { get; set; }
        public string email { get; set; }
    }
}
