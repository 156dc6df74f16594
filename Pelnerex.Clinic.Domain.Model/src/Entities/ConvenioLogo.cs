/*
 * Holds a logo image as a raw byte array under its own aggregate root.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class ConvenioLogo : EntityBase, IAggregateRoot
    {
        public byte[] Imagem { get; set; }
    }
}
