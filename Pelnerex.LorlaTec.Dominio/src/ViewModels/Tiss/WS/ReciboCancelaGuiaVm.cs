/*
 * Holds a cancellation reply: status, optional StatusGlosa, and the sent and received XML. The
 * constructor starts at NaoCancelado with no StatusGlosa, so TemGlosa is false until one is set.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;

namespace Pelnerex.LorlaTec.Dominio.ViewModels.Tiss.WS
{
    public class ReciboCancelaGuiaVm
    {
        public ReciboCancelaGuiaVm()
        {
            StatusCancelamento = StatusCancelamento.NaoCancelado;
            StatusGlosa = null;
        }
        public StatusCancelamento StatusCancelamento { get; set; }
        public StatusGlosa StatusGlosa { get; set; }
        public string XmlEnvio { get; set; }
        public string XmlRetorno { get; set; }
        public bool TemGlosa()
        {
            return StatusGlosa != null;
        }

    }
}
