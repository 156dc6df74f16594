/*
 * Wraps a Cbo as nothing more than its integer Codigo.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ViewModels.Tiss.WS;

namespace Pelnerex.LorlaTec.Dominio.ViewModels.Tiss
{
    public class CboVm
    {
        public int Codigo { get; set; }
    }
}
