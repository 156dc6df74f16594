using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite
{
    public class RespostaFinanceiroPrestador
    {
        /// <summary>
        /// Either DadosPrestador or Erro, chosen by the element the service sent.
        /// </summary>
        [XmlElement("DadosPrestador", typeof(DadosPrestador))]
        [XmlElement("Erro", typeof(Erro))]
        public object Item { get; set; }
    }
}
