using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Empresa
{
    [XmlRoot(ElementName = "RespostaDemonstrativoCobranca", Namespace = "http://operadora.example/integracao/schemas")]
    public class RespostaDemonstrativoCobranca
    {
        public Cabecalho Cabecalho { get; set; }

        /// <summary>
        /// Either DadosCobranca or Erro, chosen by the element the service sent.
        /// </summary>
        [XmlElement("DadosCobranca", typeof(DadosCobranca))]
        [XmlElement("Erro", typeof(Erro))]
        public object Item { get; set; }
    }
}
