using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.StatusLote
{
    [XmlRoot(ElementName = "RespostaStatusLote", Namespace = "http://sistemas.example/integracao/schemas")]
    public class RespostaStatusLote
    {
        public string numeroLote { get; set; }

        /// <summary>
        /// The protocol the operator gave the batch when it was received.
        /// </summary>
        public string numeroProtocolo { get; set; }

        /// <summary>
        /// Present only when the batch is unknown or refused.
        /// </summary>
        public RespostaStatusLoteErros erros { get; set; }
    }
}
