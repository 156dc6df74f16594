/*
 * Plan block written as dadosPlano. It holds the origin code, validity dates, coverage, contract
 * and network types, ANS operator and plan registration, card data, benefits administrator, and
 * plan indicators, all as strings, followed by three lists. Dates and indicators pass through in
 * whatever format the caller supplies.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.WebService.CadBenef
{
    public class DadosPlano
    {
        public string codigoPlanoOrigem { get; set; }
        public string dataInicioVigencia { get; set; }
        public string dataFimVigencia { get; set; }
        public string tipoAbrangencia { get; set; }
        public string tipoContratacao { get; set; }
        public string tipoAcomodacao { get; set; }
        public string codigoOperadoraAns { get; set; }
        public string tipoRegistroPlanoAns { get; set; }
        public string codigoRegistroPlanoAns { get; set; }
        public string segmentacaoPlano { get; set; }
        public string codigoRedeReferenciada { get; set; }
        public string nomeRede { get; set; }
        public string viaCartao { get; set; }
        public string dataValidadeCartao { get; set; }
        public string codigoLocalAtendimento { get; set; }
        public string indicadorCoberturaParcialTemporaria { get; set; }
        public string dataFimCoberturaParcialTemporaria { get; set; }
        public string tipoContrato { get; set; }
        public string cnpjAdmBeneficios { get; set; }
        public string nomeAdmBeneficios { get; set; }
        public string nomeFantasiaAdmBeneficios { get; set; }
        public string nomeProduto { get; set; }
        public string numeroContrato { get; set; }
        public string dataContratacaoPlano { get; set; }
        public string tipoRede { get; set; }
        public string indicadorPlanoLowCost { get; set; }
        public string indicadorPlanoAcidenteTrabalho { get; set; }
        public string indicadorPlanoSaudeOcupacional { get; set; }
        public string indicadorPlanoAPS { get; set; }
        /// <summary>
        /// complemento1 and complemento2 are free-text slots that nothing in this code interprets.
        /// </summary>
        public string complemento1 { get; set; }
        public string complemento2 { get; set; }
        public string indicadorAtendimentoUrgencia { get; set; }

        /// <summary>
        /// Uses the same Abrangencias type as CompartilhamentoRiscoRetorno, but writes each item as
        /// abrangencia.
        /// </summary>
        [XmlArray("abrangencias")]
        [XmlArrayItem("abrangencia")]
        public List<Abrangencias> abrangencias { get; set; }

        /// <summary>
        /// Each item is written as cobertura; the Coberturas class is declared alongside
        /// CompartilhamentoRiscoRetorno.
        /// </summary>
        [XmlArray("coberturas")]
        [XmlArrayItem("cobertura")]
        public List<Coberturas> coberturas { get; set; }

        /// <summary>
        /// Each item is written as carencia and holds a type and an end date.
        /// </summary>
        [XmlArray("carencias")]
        [XmlArrayItem("carencia")]
        public List<Carencias> carencias { get; set; }
    }
}
