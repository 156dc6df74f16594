/*
 * Associates an Exame with a Procedimento under one Convenio, holding the charged Valor and the
 * ValorRepasse; all five properties carry Obrigatorio.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class ExameProcedimento : EntityBase
    {
        [Obrigatorio]
        public Exame Exame { get; set; }

        [Obrigatorio]
        public Procedimento Procedimento { get; set; }

        [Obrigatorio]
        public decimal Valor { get; set; }

        [Obrigatorio]
        public Convenio Convenio { get; set; }

        [Obrigatorio]
        public decimal ValorRepasse { get; set; }
    }
}
