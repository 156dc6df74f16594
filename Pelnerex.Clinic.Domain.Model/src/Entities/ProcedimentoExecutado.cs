/*
 * Records one procedure execution: links to a GuiaSpSadt and a ProcedimentoSolicitado, the
 * executing ContratadoConvenio, the execution period and quantity, lot and protocol numbers, and
 * four decimal values. The class only stores these; nothing here derives ValorTotal from
 * ValorUnitario and QuantidadeExecutada.
 */
using System;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class ProcedimentoExecutado : EntityBase
    {
        public GuiaSpSadt GuiaSpSadt { get; set; }
        public ProcedimentoSolicitado ProcedimentoSolicitado { get; set; }
        [Obrigatorio]
        public ContratadoConvenio ContratadoConvenioExecutante { get; set; }
        [Obrigatorio]
        public DateTime DataExecucaoInicial { get; set; }
        [Obrigatorio]
        public DateTime DataExecucaoFinal { get; set; }
        [Obrigatorio]
        public decimal QuantidadeExecutada { get; set; }
        [TamanhoString(20)]
        public string NumeroLote { get; set; }
        [TamanhoString(20)]
        public string NumeroProtocolo { get; set; }
        [Obrigatorio]
        public decimal ValorUnitario { get; set; }
        [Obrigatorio]
        public decimal ValorTotal { get; set; }
        [Obrigatorio]
        public decimal ValorGlosa { get; set; }
        [Obrigatorio]
        public decimal ValorRecebimento { get; set; }

        /// <summary>
        /// Both dates start at local DateTime.Now, which is read twice, so they may differ by a few
        /// ticks until a caller sets them.
        /// </summary>
        public ProcedimentoExecutado()
        {
            this.DataExecucaoInicial = DateTime.Now;
            this.DataExecucaoFinal = DateTime.Now;
        }
    }
}
