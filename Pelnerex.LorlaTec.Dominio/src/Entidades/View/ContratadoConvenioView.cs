/*
 * View entity linking a contracted user to a plan, with the code held at the operator and a
 * RetornoDias count.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;

namespace Pelnerex.LorlaTec.Dominio.Entidades.View
{
    public class ContratadoConvenioView : Fenbetec.Dominio.Entidades.EntidadeBase
    {
        public UsuarioMedView Contratado { get; set; }
        public ConvenioView Convenio { get; set; }
        public string CodigoNaOperadora { get; set; }
        public int RetornoDias { get; set; }
    }
}
