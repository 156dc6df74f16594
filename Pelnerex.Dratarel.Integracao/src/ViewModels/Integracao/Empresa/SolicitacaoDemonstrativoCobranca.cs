/*
 * Request root for a billing statement. It names the contractor by code and the title whose
 * statement is wanted.
 */
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Empresa
{
    [XmlRoot(ElementName = "SolicitacaoDemonstrativoCobranca", Namespace = "http://operadora.example/integracao/schemas")]
    public class SolicitacaoDemonstrativoCobranca
    {
        public Cabecalho Cabecalho { get; set; }
        public string CodigoContratante { get; set; }
        public string NumeroTitulo { get; set; }
    }
}
