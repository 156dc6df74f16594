/*
 * Holds a single required description of up to 100 characters as its own aggregate root.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class CentroCusto : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        [TamanhoString(100)]
        public string Descricao { get; set; }
    }
}
