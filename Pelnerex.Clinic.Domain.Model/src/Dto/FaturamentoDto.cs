/*
 * Collects the inputs for one billing run: professional, insurer, date range, the chosen
 * appointment ids, and the account, due date, optional payment date and payment method to record.
 */
using System;
using System.Collections.Generic;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.ValueObjects;

namespace Pelnerex.Clinic.Domain.Model.Dto
{
    public class FaturamentoDto
    {
        public Profissional Profissional { get; set; }
        public Convenio Convenio { get; set; }
        public DateTime PeriodoInicial { get; set; }
        public DateTime PeriodoFinal { get; set; }
        public List<long> AtendimentoIds { get; set; }
        public Conta Conta { get; set; }
        public string Descricao { get; set; }
        public DateTime DataVencimento { get; set; }
        /// <summary>
        /// Null means no payment date is recorded.
        /// </summary>
        public DateTime? DataPagamento { get; set; }
        public FormaPagamento FormaPagamento { get; set; }
    }
}
