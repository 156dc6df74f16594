/*
 * Billing request parameters: convênio, provider, a period from PeriodoInicio to PeriodoFim, the
 * visit ids to bill, and optional beneficiary data.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using System;
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class FaturamentoViewModel
    {
        public long ConvenioId { get; set; }
        public long ContratadoId { get; set; }
        public DateTime PeriodoInicio { get; set; }
        public DateTime PeriodoFim { get; set; }
        /// <summary>
        /// No constructor creates this list, so it is null until assigned.
        /// </summary>
        public List<long> AtendimentoIds { get; set; }
        public MovimentacaoFinanceira MovimentacaoFinanceira { get; set; }
        public long? BeneficiarioId { get; set; }
        public Pessoa Pessoa { get; set; }
        public string BeneficiarioCpf { get; set; }
    }
}
