using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite
{
    /// <summary>
    /// The provider's payments of a month (its pay slips), one Titulos element each.
    /// </summary>
    public class DadosPrestador
    {
        public string CodigoPrestadorNaOperadora { get; set; }
        public string NomePrestador { get; set; }
        public string MesAnoPagamento { get; set; }

        [XmlElement("Titulos")]
        public TituloPrestador[] Titulos { get; set; }
    }
}
