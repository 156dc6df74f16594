/*
 * Pairs a procedure with its requested and authorized quantities and an optional StatusGlosa.
 * TemGlosa reports true only once StatusGlosa is non-null, and the constructor leaves it null.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.ObjetosValor;

namespace Pelnerex.LorlaTec.Dominio.ViewModels.Tiss
{
    public class ProcedimentoAutorizadoVm
    {
        public ProcedimentoAutorizadoVm()
        {
            StatusGlosa = null;
        }
        public ProcedimentoVm Procedimento { get; set; }
        public decimal QuantidadeSolicitada { get; set; }
        public decimal QuantidadeAutorizada { get; set; }
        public StatusGlosa StatusGlosa { get; set; }
        public bool TemGlosa()
        {
            return StatusGlosa != null;
        }
    }
}
