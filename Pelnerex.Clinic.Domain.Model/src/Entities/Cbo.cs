/*
 * Lookup entity pairing a required integer Codigo with a required description of up to 255
 * characters.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class Cbo : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        public int Codigo { get; set; }

        [Obrigatorio]
        [TamanhoString(255)]
        public string Descricao { get; set; }
    }
}
