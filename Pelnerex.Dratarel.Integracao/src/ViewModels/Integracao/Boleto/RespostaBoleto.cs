/*
 * Wraps the boleto response; Item becomes a Boleto or an Erro depending on which element the reply
 * contains, so callers test its type.
 */
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Boleto
{
    [XmlRoot(ElementName = "RespostaBoleto", Namespace = "http://operadora.example/integracao/schemas")]
    public class RespostaBoleto
    {
        public Cabecalho Cabecalho { get; set; }
        [XmlElement("Boleto", typeof(Boleto))]
        [XmlElement("Erro", typeof(Erro))]
        public object Item { get; set; }
    }
}
