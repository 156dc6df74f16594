/*
 * An exam line of a visit tracks requested, authorised and executed quantities, cancellation,
 * execution date, price, pass-on values and denial status.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System;
using System.Text.Json.Serialization;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using System.Linq;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class AtendimentoExame : EntityBase
    {
        [Obrigatorio]
        public Atendimento Atendimento { get; set; }
        [Obrigatorio]
        public Exame Exame { get; set; }
        [Obrigatorio]
        public decimal QuantidadeSolicitada { get; set; } = 1;
        [Obrigatorio]
        public decimal QuantidadeAutorizada { get; set; }
        [Obrigatorio]
        public decimal QuantidadeExecutada { get; set; }
        public bool Cancelado { get; set; }
        public DateTime? DataExecucao { get; set; }
        public decimal? Valor { get; set; }
        [JsonIgnore]
        public StatusGlosa StatusGlosa { get; set; } = new StatusGlosa();
        public decimal ValorRepasse { get; set; }
        public decimal ValorTotalRepasse { get; set; }
        /// <summary>
        /// Returns the first procedure of the exam whose Convenio.Id matches, or null if none does.
        /// Exame and its Procedimentos must be non-null.
        /// </summary>
        public ExameProcedimento ReturnExameProcedimentoByConvenioId(long convenioId)
        {
            return Exame.Procedimentos.FirstOrDefault(x => x.Convenio.Id == convenioId);
        }
    }
}
