/*
 * Reply data for risk sharing: card, plan and company fields, plus lists of areas, coverages,
 * waiting periods and processing statuses. Coberturas is also the item type of DadosPlano's
 * coverage list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.WebService.CadBenef
{
    /// <summary>
    /// One coverage entry, holding its type and end date as text.
    /// </summary>
    public class Coberturas
    {
        public string tipoCobertura { get; set; }
        public string dataFimCobertura { get; set; }
    }
    public class CompartilhamentoRiscoRetorno
    {
        public string carteirinhaCompartRisco { get; set; }
        public string viaCartao { get; set; }
        public string dataValidadeCartao { get; set; }
        public string nomeEmpresa { get; set; }
        public string dataInicioVigencia { get; set; }
        public string tipoAbrangencia { get; set; }
        public string tipoContratacao { get; set; }
        public string tipoRegistroPlanoAns { get; set; }
        public string codigoRegistroPlanoAns { get; set; }
        public string segmentacaoPlano { get; set; }
        public string codigoRedeReferenciada { get; set; }
        public string codigoLocalAtendimento { get; set; }
        public string indicadorCoberturaParcialTemporariaa { get; set; }
        public string dataFimCoberturaParcialTemporaria { get; set; }
        public string nomeProduto { get; set; }
        public string tipoRede { get; set; }
        public string complemento1 { get; set; }
        public string complemento2 { get; set; }

        /// <summary>
        /// With no XmlArrayItem, XmlSerializer names each item after its class, so this list uses
        /// Abrangencias elements where DadosPlano uses abrangencia.
        /// </summary>
        [XmlArray("abrangencias")]
        public List<Abrangencias> abrangencias { get; set; }

        [XmlArray("coberturas")]
        public List<Coberturas> coberturas { get; set; }

        [XmlArray("carencias")]
        public List<Carencias> carencias { get; set; }


        /// <summary>
        /// Each status entry is written as a StatusProcessamento element inside
        /// statusProcessamento.
        /// </summary>
        [XmlArray("statusProcessamento")]
        public List<StatusProcessamento> statusProcessamento { get; set; }

    }
}
