/*
 * Reply root of a batch cancellation. Its one child carries the batch number and any errors.
 */
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.RemoveLote
{
    [XmlRoot(ElementName = "RespostaCancelaLoteWS", Namespace = "http://sistemas.example/integracao/schemas")]
    public class RespostaCancelaLoteWS
    {
        public RetornoCancelaLote RetornoCancelaLote { get; set; }
    }
}
