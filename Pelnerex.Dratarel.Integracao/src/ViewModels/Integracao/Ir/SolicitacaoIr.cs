/*
 * Request root for one card's income-tax statement, under a contractor CNPJ for a given year.
 */
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Ir
{
    [XmlRoot(ElementName = "SolicitacaoIR", Namespace = "http://operadora.example/integracao/schemas")]
    public class SolicitacaoIR
    {
        public Cabecalho Cabecalho { get; set; }
        public string CnpjContratante { get; set; }
        public string NumeroCartao { get; set; }
        public string Ano { get; set; }
    }
}
