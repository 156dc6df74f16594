/*
 * Holds a code of up to 10 characters with description and synonym texts of up to 1000 each, all
 * required, plus an optional Sexo restriction.
 */
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class Cid : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        [TamanhoString(10)]
        public string Codigo { get; set; }

        [Obrigatorio]
        [TamanhoString(1000)]
        public string Descricao { get; set; }

        [Obrigatorio]
        [TamanhoString(1000)]
        public string Sinonimo { get; set; }

        public Sexo? RestricaoSexo { get; set; }
    }
}
