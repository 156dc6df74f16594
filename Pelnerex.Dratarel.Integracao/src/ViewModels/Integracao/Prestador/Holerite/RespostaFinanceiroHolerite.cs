/*
 * Reply root holding the header and a provider's monthly payment result.
 */
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite
{
    [XmlRoot(ElementName = "RespostaFinanceiroHolerite", Namespace = "http://sistemas.example/integracao/schemas")]
    public class RespostaFinanceiroHolerite
    {
        public Cabecalho Cabecalho { get; set; }
        /// <summary>
        /// The lower-case property name is the XML element name. Renaming it changes what is read.
        /// </summary>
        public RespostaFinanceiroPrestador respostaFinanceiro { get; set; }
    }
}
