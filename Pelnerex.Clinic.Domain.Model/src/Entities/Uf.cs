/*
 * A Uf aggregate root with an integer Codigo, a Nome and a Sigla. Sigla's TamanhoString attribute
 * passes 2 both as the length and as MinimumLength.
 */
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class Uf : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        public int Codigo { get; set; }

        [Obrigatorio]
        [TamanhoString(100)]
        public string Nome { get; set; }

        [Obrigatorio]
        [TamanhoString(2, MinimumLength = 2)]
        public string Sigla { get; set; }

        public Uf()
        {

        }

    }

}
