/*
 * Ties a decimal ValorRepasse to one ExameProcedimento and one Profissional, all three tagged
 * Obrigatorio. As an IAggregateRoot it carries no behavior of its own.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class Repasse : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        public ExameProcedimento ExameProcedimento { get; set; }
        [Obrigatorio]
        public Profissional Profissional { get; set; }
        [Obrigatorio]
        public decimal ValorRepasse { get; set; }

        public Repasse()
        {
        }
    }
}
