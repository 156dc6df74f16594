/*
 * Reasons a batch status query failed, each a repeated motivoGlosa element with no wrapper.
 */
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.StatusLote
{
    public class RespostaStatusLoteErros
    {
        [XmlElement("motivoGlosa")]
        public RespostaStatusLoteErrosMotivoGlosa[] motivoGlosa { get; set; }
    }
}
