/*
 * Request root wrapping ct_solicitaHolerite as the solicitaHolerite element, in the namespace of
 * holeriteRetornoDetalheWS.
 */
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite
{
    [XmlRoot(ElementName = "holeriteSolicitacaoWS", Namespace = "http://sistemas.example/integracao/schemas")]
    public class holeriteSolicitacaoWS
    {
        public ct_solicitaHolerite solicitaHolerite { get; set; }
    }
}
