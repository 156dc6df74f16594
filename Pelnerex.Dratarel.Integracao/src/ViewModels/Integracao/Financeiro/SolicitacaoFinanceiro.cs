/*
 * Carries the financial query: a header plus the operator code, card number and contractor CNPJ
 * that identify whose titles to return.
 */
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Financeiro
{
    [XmlRoot(ElementName = "SolicitacaoFinanceiro", Namespace = "http://operadora.example/integracao/schemas")]
    public class SolicitacaoFinanceiro
    {
        public Cabecalho Cabecalho { get; set; }
        public string CodigoNaOperadora { get; set; }
        public string NumeroCartao { get; set; }
        public string CnpjContratante { get; set; }
    }
}
