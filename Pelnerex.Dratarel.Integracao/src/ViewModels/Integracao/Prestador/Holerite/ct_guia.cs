/*
 * One paid guide and its services. It can tell its own kind from tipoGuia, which ct_holerite uses
 * to group and count guides.
 */
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite
{
    public class ct_guia
    {
        public string numeroGuia { get; set; }
        public string carteiraBeneficiario { get; set; }
        public string nomeBeneficiario { get; set; }

        /// <summary>
        /// CONSULTA, SADT or INTERNACAO.
        /// </summary>
        public string tipoGuia { get; set; }

        /// <summary>
        /// Each service is a repeated servicos element under the guide, with no wrapper.
        /// </summary>
        [XmlElement("servicos")]
        public ct_servicoGuia[] servicos { get; set; }

        internal bool isConsulta() => TipoGuia() == "CONSULTA";

        public bool isSadt() => TipoGuia() == "SADT";

        internal bool isInternacao() => TipoGuia() == "INTERNACAO";

        /// <summary>
        /// Trims and upper-cases with invariant rules, so " sadt " matches "SADT". A null tipoGuia
        /// gives null, and no kind check matches.
        /// </summary>
        private string TipoGuia() => tipoGuia?.Trim().ToUpperInvariant();
    }
}
