/*
 * Reasons a cancellation was refused, each a repeated motivoGlosa element with no wrapper.
 */
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.RemoveLote
{
    public class RetornoCancelaLoteErros
    {
        [XmlElement("motivoGlosa")]
        public RetornoCancelaLoteErrosMotivoGlosa[] motivoGlosa { get; set; }
    }
}
