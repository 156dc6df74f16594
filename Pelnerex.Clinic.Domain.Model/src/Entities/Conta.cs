/*
 * Holds a required account name of up to 100 characters and a required decimal balance.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class Conta : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        [TamanhoString(100)]
        public string Nome { get; set; }

        [Obrigatorio]
        public decimal Saldo { get; set; }
    }
}
