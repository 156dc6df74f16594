/*
 * A Profissao aggregate root holding only a Descricao string, tagged Obrigatorio and
 * TamanhoString(255), with no behavior of its own.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class Profissao : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        [TamanhoString(255)]
        public string Descricao { get; set; }

        public Profissao()
        {

        }
    }
}
