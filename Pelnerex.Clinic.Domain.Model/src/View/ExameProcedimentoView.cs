/*
 * Read-model entity linking an ExameView and a ConvenioView with a Valor, which
 * ProducaoAtendimentoView falls back to for ValorTotal.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Entities;

namespace Pelnerex.Clinic.Domain.Model.View
{
    public class ExameProcedimentoView : EntityBase
    {
        public ExameView Exame { get; set; }

        public ConvenioView Convenio { get; set; }

        public decimal Valor { get; set; }
    }
}
