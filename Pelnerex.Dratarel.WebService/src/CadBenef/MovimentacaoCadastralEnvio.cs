/*
 * Root of an outgoing registration movement, written as MovimentacaoCadastralEnvio. Its children
 * are a Cabecalho header and the beneficiary, company, plan, person and risk-sharing blocks, and
 * XmlSerializer leaves out any child that is null.
 */
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.WebService.CadBenef
{
    [XmlRoot("MovimentacaoCadastralEnvio")]
    public class MovimentacaoCadastralEnvio
    {
        [XmlElement("cabecalho")]
        public Cabecalho cabecalho { get; set; }

        [XmlElement("dadosBeneficiario")]
        public DadosBeneficiario dadosBeneficiario { get; set; }

        [XmlElement("dadosEmpresaContratante")]
        public DadosEmpresaContratante dadosEmpresaContratante { get; set; }

        [XmlElement("dadosPlano")]
        public DadosPlano dadosPlano { get; set; }

        [XmlElement("dadosPessoa")]
        public DadosPessoaCadBenef dadosPessoa { get; set; }

        [XmlElement("compartilhamentoRisco")]
        public CompartilhamentoRisco compartilhamentoRisco { get; set; }
    }
}
