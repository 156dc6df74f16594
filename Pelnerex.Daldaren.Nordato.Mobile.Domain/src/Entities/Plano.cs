/*
 * Models the plano nested in BeneficiarioDetalhe. Dates and prazo fields are text, while
 * tipoContratante, contratacao, area and regulamentado are nullable longs, so a missing element
 * leaves null. Cartao carries some of the same fields, but segmentacao is text here and a long
 * there.
 */
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{
    [XmlRoot("plano")]
    public class Plano
    {
        public string contrato { get; set; }

        public string produto { get; set; }

        public long? tipoContratante { get; set; }

        public string registroPlano { get; set; }

        public string segmentacao { get; set; }

        public string cpt { get; set; }

        public string acomodacao { get; set; }

        public long? contratacao { get; set; }

        public long? area { get; set; }

        public string inicioVigencia { get; set; }

        public string contratante { get; set; }

        public string apolice { get; set; }

        public long? regulamentado { get; set; }

        public string dataContratacao { get; set; }

        public string prazoAmbulatorial { get; set; }

        public string prazoHospitalar { get; set; }

        public string prazoParto { get; set; }

        public string prazoOdonto { get; set; }
    }
}
