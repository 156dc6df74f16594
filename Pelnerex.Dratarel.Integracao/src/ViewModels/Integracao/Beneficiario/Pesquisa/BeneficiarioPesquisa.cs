/*
 * Defines the XML request and response for a beneficiary search. The request sends a header and a
 * filter with card number, CPF and name. The response returns the header and an array of matches,
 * each holding card, CPF, name, birth date and status as plain strings.
 */
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.Pesquisa
{
    [XmlRoot(ElementName = "SolicitacaoPesquisaBeneficiario", Namespace = "http://operadora.example/integracao/schemas")]
    public class SolicitacaoPesquisaBeneficiario
    {
        public Cabecalho Cabecalho { get; set; }
        public FiltroPesquisa FiltroPesquisa { get; set; }
    }

    public class FiltroPesquisa
    {
        public string NumeroCartaoBeneficiario { get; set; }
        public string CpfBeneficiario { get; set; }
        public string Nome { get; set; }
    }

    [XmlRoot(ElementName = "RespostaPesquisaBeneficiario", Namespace = "http://operadora.example/integracao/schemas")]
    public class RespostaPesquisaBeneficiario
    {
        public Cabecalho Cabecalho { get; set; }
        public Beneficiario[] Beneficiarios { get; set; }
    }

    public class Beneficiario
    {
        public string NumeroCartao { get; set; }
        public string Cpf { get; set; }
        public string Nome { get; set; }
        public string DataNascimento { get; set; }
        public string Situacao { get; set; }
    }
}
