/*
 * Wraps the financial response; Item becomes a DadosPagador or an Erro depending on which element
 * the reply contains, so callers must check its type.
 */
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Financeiro
{
    [XmlRoot(ElementName = "RespostaFinanceiro", Namespace = "http://operadora.example/integracao/schemas")]
    public class RespostaFinanceiro
    {
        public Cabecalho Cabecalho { get; set; }
        [XmlElement("DadosPagador", typeof(DadosPagador))]
        [XmlElement("Erro", typeof(Erro))]
        public object Item { get; set; }
    }
}
