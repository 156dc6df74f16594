/*
 * Links a Profissional to a Cbo, and Profissional.GetCboPrincipal reads the Principal flag to
 * choose among several such links.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class ProfissionalCbo : EntityBase
    {
        public Profissional Profissional { get; set; }
        [Obrigatorio]
        public Cbo Cbo { get; set; }
        public bool Principal { get; set; }

        public ProfissionalCbo()
        {

        }
    }
}
