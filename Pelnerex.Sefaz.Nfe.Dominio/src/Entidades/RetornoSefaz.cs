using System.Xml;
using System.Xml.Serialization;

namespace Pelnerex.Sefaz.Nfe.Dominio.Entidades
{
    /// <summary>
    /// Retorno da SEFAZ guardado como veio: atributos e elementos filhos inteiros, para ser
    /// serializado de novo sem perder nada.
    /// </summary>
    public abstract class RetornoSefaz
    {
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
