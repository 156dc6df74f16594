/*
 * Read-model entity for one production row, joining the date, executing professional, beneficiary,
 * convenio, exam, agenda, exam procedure, financial movement and a Repasse batch, plus a stored
 * ValorTotalRepasse.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using System;

namespace Pelnerex.Clinic.Domain.Model.View
{
    public class ProducaoAtendimentoView : EntityBase
    {
        public DateTime DataAtendimento { get; set; }

        public ProfissionalView ProfissionalExecutante { get; set; }

        public BeneficiarioView Beneficiario { get; set; }

        public ConvenioView Convenio { get; set; }

        public ExameView Exame { get; set; }

        public AgendaView Agenda { get; set; }

        public ExameProcedimentoView ExameProcedimento { get; set; }

        public MovimentacaoFinanceiraView MovimentacaoFinanceira { get; set; }

        public FaturamentoLoteView Repasse { get; set; }

        public decimal ValorTotalRepasse { get; set; }

        /// <summary>
        /// Prefers MovimentacaoFinanceira.ValorFinal, then ExameProcedimento.Valor, else null; with
        /// a movement of 150 and a procedure of 120 it returns 150, and even a ValorFinal of 0 wins
        /// over the procedure value.
        /// </summary>
        public decimal? ValorTotal { 
            get 
            {
                if (MovimentacaoFinanceira != null)
                    return MovimentacaoFinanceira.ValorFinal;

                else if (ExameProcedimento != null)
                    return ExameProcedimento.Valor;

                else
                    return null;
            }
        }
    }
}
