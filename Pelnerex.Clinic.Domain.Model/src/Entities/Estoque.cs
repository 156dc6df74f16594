/*
 * Holds a required description of up to 100 characters and an optional Prestador; EstoqueDespesa
 * points here for quantities.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class Estoque : EntityBase, IAggregateRoot
    {

        public Prestador Prestador { get; set; }

        [Obrigatorio]
        [TamanhoString(100)]
        public string Descricao { get; set; }
    }
}
