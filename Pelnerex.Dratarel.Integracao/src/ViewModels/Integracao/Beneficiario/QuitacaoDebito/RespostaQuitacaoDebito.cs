/*
 * Models a request for a debt-discharge statement keyed by card number and year, and its response.
 * The response carries the header, an Erro element, and a Quitacao with the operator's CNPJ, the
 * beneficiary's name and CPF, and the year.
 */
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.QuitacaoDebito
{
    [XmlRoot(ElementName = "SolicitacaoQuitacao", Namespace = "http://operadora.example/integracao/schemas")]
    public class SolicitacaoQuitacaoDebito
    {
        public Cabecalho Cabecalho { get; set; }
        public string NumeroCartao { get; set; }
        public string Ano { get; set; }
    }

    [XmlRoot(ElementName = "RespostaQuitacao", Namespace = "http://operadora.example/integracao/schemas")]
    public class RespostaQuitacaoDebito
    {
        public Cabecalho Cabecalho { get; set; }
        public Erro Erro { get; set; }
        public Quitacao Quitacao { get; set; }
    }

    public class Quitacao
    {
        public string CnpjOperadora { get; set; }
        public string NomeBeneficiario { get; set; }
        public string CpfBeneficiario { get; set; }
        public string Ano { get; set; }
    }
}
