/*
 * Reply root MovimentacaoCadastralRetorno, which carries only the beneficiary block, including its
 * statuses, and the risk-sharing block.
 */
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.WebService.CadBenef
{
    [XmlRoot("MovimentacaoCadastralRetorno")]
    public class MovimentacaoCadastralRetorno
    {
        [XmlElement("dadosBeneficiario")]
        public DadosBeneficiario dadosBeneficiario { get; set; }

        [XmlElement("compartilhamentoRisco")]
        public CompartilhamentoRisco compartilhamentoRisco { get; set; }
    }
}
