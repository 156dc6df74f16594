/*
 * Joins an expense, a procedure and an insurance plan, all required; Despesa.AddProcedimento
 * creates these with Despesa pointing back.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class DespesaProcedimento : EntityBase
    {
        [Obrigatorio]
        public Despesa Despesa { get; set; }

        [Obrigatorio]
        public Procedimento Procedimento { get; set; }

        [Obrigatorio]
        public Convenio Convenio { get; set; }
    }
}
