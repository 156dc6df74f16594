using System.Xml;
using System.Xml.Serialization;

namespace Pelnerex.NFSe.Dominio.Entidades
{
    /// <summary>
    /// Raiz de uma mensagem ABRASF (http://www.abrasf.org.br/nfse.xsd) que leva todo o seu conteúdo
    /// como veio: atributos e elementos filhos inteiros, com seus Id, para a assinatura sair sobre
    /// o mesmo documento.
    /// </summary>
    public abstract class DocumentoAbrasf
    {
        public const string Namespace = "http://www.abrasf.org.br/nfse.xsd";

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
