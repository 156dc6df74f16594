/*
 * An expense line of a visit: which expense it is, its quantity, unit and total values, whether it
 * is cancelled, and when it was executed. The line points back to its owning Atendimento, which
 * holds these lines in Despesas.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class AtendimentoDespesa : EntityBase
    {
        [Obrigatorio]
        public Atendimento Atendimento { get; set; }
        [Obrigatorio]
        public Despesa Despesa { get; set; }
        [Obrigatorio]
        public decimal Quantidade { get; set; }
        public bool Cancelado { get; set; }
        public DateTime? DataExecucao { get; set; }
        [Obrigatorio]
        public decimal ValorUnitario { get; set; }
        [Obrigatorio]
        public decimal ValorTotal { get; set; }
    }
}
