/*
 * Deserialization target for the company's financial-billing reply. It shares its namespace with
 * SolicitacaoFinanceiroCobranca.
 */
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Empresa.FinanceiroCobranca
{
    /// <summary>
    /// The root name and namespace must match the incoming document exactly, or XmlSerializer
    /// rejects it.
    /// </summary>
    [XmlRoot(ElementName = "RespostaFinanceiroCobranca", Namespace = "http://operadora.example/integracao/schemas")]
    public class RespostaFinanceiroCobranca
    {
        /// <summary>
        /// The same Cabecalho type as every other integration root.
        /// </summary>
        public Cabecalho Cabecalho { get; set; }

        /// <summary>
        /// Either the company's RespostaFinanceiro or Erro.
        /// </summary>
        [XmlElement("RespostaFinanceiro", typeof(Empresa.RespostaFinanceiro))]
        [XmlElement("Erro", typeof(Erro))]
        public object Item { get; set; }
    }
}
