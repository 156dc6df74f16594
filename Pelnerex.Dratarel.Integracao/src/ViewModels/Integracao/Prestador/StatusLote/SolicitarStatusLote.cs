/*
 * Request root asking the status of one batch by number for a provider. It shares its namespace
 * with RespostaStatusLote.
 */
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.StatusLote
{
    [XmlRoot(ElementName = "SolicitarStatusLote", Namespace = "http://sistemas.example/integracao/schemas")]
    public class SolicitarStatusLote
    {
        public SolicitarStatusLoteDadosPrestador DadosPrestador { get; set; }
        public string numeroLote { get; set; }
    }
}
