/*
 * A Sala aggregate root with a single Descricao string tagged Obrigatorio and TamanhoString(250),
 * and no behavior.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class Sala : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        [TamanhoString(250)]
        public string Descricao { get; set; }

        public Sala()
        {

        } 
    }
}
