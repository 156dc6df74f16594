/*
 * One service of a guide: date, code, quantity, and the charged, denied, credited and released
 * totals.
 */
using System;
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite
{
    public class ct_servicoGuia
    {
        [XmlElement(DataType = "date")]
        public DateTime dataServico { get; set; }
        public string codigo { get; set; }
        public string descricao { get; set; }
        public decimal quantidade { get; set; }
        public decimal totalCobrado { get; set; }
        public decimal totalGlosado { get; set; }
        public decimal totalCredito { get; set; }
        /// <summary>
        /// This is the value ct_producao.TotalProducao adds up across a block's guides.
        /// </summary>
        public decimal totalLiberado { get; set; }

        /// <summary>
        /// Each denial reason is a repeated glosas element with no wrapper.
        /// </summary>
        [XmlElement("glosas")]
        public ct_glosaServico[] glosas { get; set; }
    }
}
