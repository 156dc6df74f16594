/*
 * One procedure that may be executed on a guide. It holds the requested, authorized and already
 * executed quantities and a separate QuantidadeExecucao amount. The Selecionado flag marks whether
 * it is chosen.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;

namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class ProcedimentoPermitidoViewModel
    {
        public GuiaSpSadt GuiaSpSadt { get; set; }
        public long ProcedimentoSolicitadoId { get; set; }
        public Procedimento Procedimento { get; set; }
        public decimal QuantidadeSolicitada { get; set; }
        public decimal QuantidadeAutorizada { get; set; }
        public decimal QuantidadeExecutada { get; set; }
        public decimal QuantidadeExecucao { get; set; }
        public string NumeroGuiaOperadora { get; set; }
        public bool Selecionado { get; set; }
    }

}
