/*
 * Pay-slip model that also counts the guides it pays, by kind. Guias flattens the guides of every
 * production block. The Get methods filter them with ct_guia's kind checks, and the GetQtde
 * methods turn those counts into invariant-culture strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite
{
    /// <summary>
    /// A provider's pay slip: bank data, production (the guides paid), additions/discounts, taxes,
    /// totals and the protocols it pays.
    /// </summary>
    public class ct_holerite
    {
        public string cnpjCpf { get; set; }
        public string banco { get; set; }
        public string agencia { get; set; }
        public string conta { get; set; }

        /// <summary>
        /// DataType date writes only the date as yyyy-MM-dd, so the time of day is lost.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime dataPagamento { get; set; }

        [XmlElement("dadosProducao")]
        public ct_producao[] dadosProducao { get; set; }

        [XmlElement("dadosAcresDesc")]
        public ct_acresDesc[] dadosAcresDesc { get; set; }

        [XmlElement("dadosImpostos")]
        public ct_imposto[] dadosImpostos { get; set; }

        [XmlElement("dadosTotais")]
        public ct_total[] dadosTotais { get; set; }

        [XmlElement("dadosProtocolos")]
        public ct_protocolo[] dadosProtocolos { get; set; }

        /// <summary>
        /// Each call rebuilds the list from dadosProducao, so later changes to the arrays show on
        /// the next call.
        /// </summary>
        public IList<ct_guia> GetConsultas() => Guias().Where(x => x.isConsulta()).ToList();

        public IList<ct_guia> GetSadts() => Guias().Where(x => x.isSadt()).ToList();

        public IList<ct_guia> GetInternacoes() => Guias().Where(x => x.isInternacao()).ToList();

        /// <summary>
        /// Invariant culture gives plain digits. For example, three consultation guides give "3".
        /// </summary>
        public string GetQtdeConsulta() => GetConsultas().Count.ToString(CultureInfo.InvariantCulture);

        public string GetQtdeSadt() => GetSadts().Count.ToString(CultureInfo.InvariantCulture);

        public string GetQtdeInternacao() => GetInternacoes().Count.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// A null dadosProducao, or a null guias in any block, counts as empty. Counts then come
        /// out "0" instead of throwing.
        /// </summary>
        private IEnumerable<ct_guia> Guias() =>
            (dadosProducao ?? new ct_producao[0]).SelectMany(x => x.guias ?? new ct_guia[0]);
    }
}
