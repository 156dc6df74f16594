/*
 * Joins one Kit to one Procedimento. Both ends are required, making this the item type of
 * Kit.Procedimentos.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class KitProcedimento : EntityBase
    {
        [Obrigatorio]
        public Kit Kit { get; set; }

        [Obrigatorio]
        public Procedimento Procedimento { get; set; }
    }
}
