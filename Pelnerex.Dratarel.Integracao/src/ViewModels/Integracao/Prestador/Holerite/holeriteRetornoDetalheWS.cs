using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite
{
    [XmlRoot(ElementName = "holeriteRetornoDetalheWS", Namespace = "http://sistemas.example/integracao/schemas")]
    public class holeriteRetornoDetalheWS
    {
        /// <summary>
        /// Either the operator's error text (mensagemErro) or the pay slip (holerite).
        /// </summary>
        [XmlElement("mensagemErro", typeof(string))]
        [XmlElement("holerite", typeof(ct_holerite))]
        public object Item { get; set; }

        /// <summary>
        /// The INSS withholding of the payment, for the withholding receipt; absent when none.
        /// </summary>
        public ct_retencao retencao { get; set; }
    }
}
