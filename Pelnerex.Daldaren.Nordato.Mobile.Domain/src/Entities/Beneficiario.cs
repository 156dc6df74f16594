/*
 * Models one beneficiary for XML serialization. None of its members has an element attribute, so
 * XmlSerializer maps each property to a child element with exactly the same name, and the match is
 * case-sensitive.
 */
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{
    /// <summary>
    /// This root name applies only when the class is the document root. When it is nested in
    /// BeneficiarioDetalhe, the element name comes from that class's XmlElement attribute instead.
    /// </summary>
    [XmlRoot("beneficiario")]
    public class Beneficiario
    {
        public string daldaren { get; set; }
        public string contrato { get; set; }
        public long? familia { get; set; }
        public string numero { get; set; }
        public string nome { get; set; }
        public string nascimento { get; set; }
        public bool? titular { get; set; }
        public string dependencia { get; set; }
        public string dataCancelamento { get; set; }
        public long? tipoContratante { get; set; }
        public string respFinanceiro { get; set; }
        public string cpf { get; set; }
        public string mae { get; set; }
        public string sexo { get; set; }
        public string email { get; set; }
        public string celular { get; set; }
        public bool? sos { get; set; }
        public bool? daldarenFone { get; set; }
        public string dataAdesao { get; set; }
        public string telResidencial { get; set; }
        public bool? coparticipacao { get; set; }
        public bool? situacao { get; set; }
        public string cns { get; set; }
    }
}
