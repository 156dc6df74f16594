/*
 * Builds the boleto request: a header plus the title to issue, identified by the code at the
 * operator, the title number and the due date as text.
 */
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Boleto
{
    [XmlRoot(ElementName = "SolicitacaoBoleto", Namespace = "http://operadora.example/integracao/schemas")]
    public class SolicitacaoBoleto
    {
        public Cabecalho Cabecalho { get; set; }
        public DadosTitulo DadosTitulo { get; set; }
    }

    public class DadosTitulo
    {
        public string CodigoNaOperadora { get; set; }
        public string NumeroTitulo { get; set; }
        public string VencimentoTitulo { get; set; }
    }
}
