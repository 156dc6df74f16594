using System.Linq;
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite
{
    public class ct_producao
    {
        [XmlElement("guias")]
        public ct_guia[] guias { get; set; }

        /// <summary>
        /// Sum of the amounts released for the services of its guides.
        /// </summary>
        public decimal TotalProducao =>
            guias?.Sum(x => x.servicos?.Sum(s => s.totalLiberado) ?? 0m) ?? 0m;
    }
}
