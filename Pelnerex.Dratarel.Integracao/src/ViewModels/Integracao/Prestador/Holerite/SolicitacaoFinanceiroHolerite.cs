/*
 * Request root pairing the header with the provider and month. It shares the namespace of
 * RespostaFinanceiroHolerite.
 */
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite
{
    [XmlRoot(ElementName = "SolicitacaoFinanceiroHolerite", Namespace = "http://sistemas.example/integracao/schemas")]
    public class SolicitacaoFinanceiroHolerite
    {
        public Cabecalho Cabecalho { get; set; }
        public DadosHolerite DadosHolerite { get; set; }
    }
}
