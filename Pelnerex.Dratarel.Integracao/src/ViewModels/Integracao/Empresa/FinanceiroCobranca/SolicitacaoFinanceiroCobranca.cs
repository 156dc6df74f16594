/*
 * Request root that asks for a contractor's receivables by CPF/CNPJ and payment month.
 */
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Empresa.FinanceiroCobranca
{
    [XmlRoot(ElementName = "SolicitacaoFinanceiroCobranca", Namespace = "http://operadora.example/integracao/schemas")]
    public class SolicitacaoFinanceiroCobranca
    {
        public Cabecalho Cabecalho { get; set; }
        public string CpfCnpjContratante { get; set; }
        /// <summary>
        /// Month and year are kept as text, so the caller sets their format.
        /// </summary>
        public string MesAnoPagamento { get; set; }
    }
}
