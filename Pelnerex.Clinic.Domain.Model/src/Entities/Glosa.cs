/*
 * Holds a Glosa catalogue entry: a required integer Codigo and a required Descricao of up to 255
 * characters.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class Glosa : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        public int Codigo { get; set; }

        [Obrigatorio, TamanhoString(255)]
        public string Descricao { get; set; }
    }
}
