/*
 * Request root of a batch cancellation, in the same namespace as RespostaCancelaLoteWS.
 */
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.RemoveLote
{
    [XmlRoot(ElementName = "SolicitarCancelaLoteWS", Namespace = "http://sistemas.example/integracao/schemas")]
    public class SolicitarCancelaLoteWS
    {
        /// <summary>
        /// The property name becomes the DadosCancelaLote element that holds the request body.
        /// </summary>
        public SolicitarCancelaLote DadosCancelaLote { get; set; }
    }
}
