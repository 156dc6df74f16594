/*
 * View entity for one execution of a requested procedure on a guide: the executing contracted plan
 * link, the start and end dates, the executed quantity, and the batch and protocol numbers.
 */
using System;

namespace Pelnerex.LorlaTec.Dominio.Entidades.View
{
    public class ProcedimentoExecutadoView : Fenbetec.Dominio.Entidades.EntidadeBase
    {
        public GuiaSpSadtView GuiaSpSadt { get; set; }
        public ProcedimentoSolicitadoView ProcedimentoSolicitado { get; set; }
        public ContratadoConvenioView ContratadoConvenioExecutante { get; set; }

        public DateTime DataExecucaoInicial { get; set; }
        public DateTime DataExecucaoFinal { get; set; }
        public decimal QuantidadeExecutada { get; set; }

        public string NumeroLote { get; set; }
        public string NumeroProtocolo { get; set; }
    }
}
