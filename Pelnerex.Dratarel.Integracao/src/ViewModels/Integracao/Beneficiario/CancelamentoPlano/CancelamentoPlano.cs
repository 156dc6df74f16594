/*
 * Shapes the XML request and response for cancelling a plan. The request carries a header, the
 * holder's card, name, birth date, contact details and protocol, and a list of people, each
 * flagged as holder and as to be cancelled. The response returns the header and a success flag.
 */
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.CancelamentoPlano
{
    [XmlRoot(ElementName = "SolicitacaoCancelamentoPlano", Namespace = "http://operadora.example/integracao/schemas")]
    public class SolicitacaoCancelamentoPlano
    {
        public Cabecalho Cabecalho { get; set; }
        public CancelamentoPlano CancelamentoPlano { get; set; }
    }

    [XmlRoot(ElementName = "RespostaCancelamentoPlano", Namespace = "http://operadora.example/integracao/schemas")]
    public class RespostaCancelamentoPlano
    {
        public Cabecalho Cabecalho { get; set; }
        public bool Sucesso { get; set; }
    }

    public class CancelamentoPlano
    {
        public string NumeroCartaoBeneficiario { get; set; }
        public string NomeBeneficiario { get; set; }
        public string DataNascimentoBeneficiario { get; set; }
        public string Email { get; set; }
        public string NumeroTelefone { get; set; }
        public string NumeroProtoloco { get; set; }
        /// <summary>
        /// With no XmlArray or XmlElement attribute, the serializer wraps these entries in a
        /// BeneficiariosCancelamento element, with one BeneficiarioCancelamento child per entry.
        /// </summary>
        public BeneficiarioCancelamento[] BeneficiariosCancelamento { get; set; }
    }

    public class BeneficiarioCancelamento
    {
        public string NumeroCartao { get; set; }
        public string Nome { get; set; }
        public bool Titular { get; set; }
        public bool Cancelar { get; set; }
    }
}
