/*
 * Records one procedure executed under a GuiaSpSadt: the requested procedure it answers, the
 * executing contractor's convenio, the execution period and quantity, the batch and protocol
 * numbers, and ValorUnitario, ValorTotal, ValorGlosa and ValorRecebimento. No amount is derived
 * here, so ValorTotal is not recomputed from ValorUnitario and QuantidadeExecutada.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using System;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class ProcedimentoExecutado : EntidadeBase
    {
        public ProcedimentoExecutado()
        {
            // Both dates default to the current local time through separate DateTime.Now reads, so
            // the final date can be marginally later than the initial one.
            DataExecucaoInicial = DateTime.Now;
            DataExecucaoFinal = DateTime.Now;
        }

        public GuiaSpSadt GuiaSpSadt { get; set; }
        
        [ExibirAuditoria]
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
    }
}
