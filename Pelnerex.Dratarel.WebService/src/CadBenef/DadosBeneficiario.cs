/*
 * Beneficiary block shared by MovimentacaoCadastralEnvio and MovimentacaoCadastralRetorno. It
 * holds identifiers, indicators, dates and lot data as strings, an optional cooperative-member
 * block, and lists of add-on products, preexisting conditions and processing statuses. No field is
 * parsed or validated here.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.WebService.CadBenef
{
    public class DadosBeneficiario
    {
        public string carteirinhaBeneficiario { get; set; }
        public string codigoControleDaldarenBrasil { get; set; }
        public string codigoFamiliaBenef { get; set; }
        public string codigoDependenciaBeneficiario { get; set; }
        public string carteirinhaBeneficiarioTitular { get; set; }
        public string codigoControleRemido { get; set; }
        public string numeroPlanoPortabilidade { get; set; }
        public string indicadorSib { get; set; }
        public string indicadorRemido { get; set; }
        public string indicadorAutoGestao { get; set; }
        public string codigoAutoGestaoAns { get; set; }
        public string indicadorBeneficiarioCooperado { get; set; }

        /// <summary>
        /// XmlSerializer writes this element only when it is set and skips a null dadosCooperado.
        /// </summary>
        [XmlElement("dadosCooperado")]
        public DadosCooperado dadosCooperado { get; set; }
        public string dataInclusaoDaldaren { get; set; }
        public string dataExclusaoBeneficiario { get; set; }
        public string motivoExclusaoBeneficiario { get; set; }
        public string codigoPlanoInter { get; set; }
        public string numeroMatricula { get; set; }
        public string codigoLotacao { get; set; }
        public string descricaoLotacao { get; set; }
        public string dataInclusaoPlanoDestino { get; set; }
        public string indicadorExcRN561 { get; set; }
        public string indicadorNato { get; set; }

        /// <summary>
        /// Each item is named produtoAgregadoI, not after the ProdutoAgregado class.
        /// </summary>
        [XmlArray("produtoAgregado")]
        [XmlArrayItem("produtoAgregadoI")]
        public List<ProdutoAgregado> produtoAgregado { get; set; }

        /// <summary>
        /// The XML name comes from the attribute, so the singular property appears as
        /// preexistencias, and each item is named Preexistencia after its class.
        /// </summary>
        [XmlArray("preexistencias")]
        public List<Preexistencia> preexistencia { get; set; }
        [XmlArray("statusProcessamento")]
        public List<StatusProcessamento> statusProcessamento { get; set; }
    }
}
